// The rest of the back office, as far as this page names it: the page only constructs CCategory.
namespace BackOfficeClass
{
    /// <summary>
    /// Has no members, so constructing it only allocates an object.
    /// </summary>
    public class CCategory
    {
    }
}

// Namespaces the page imports and uses nothing from.
namespace BackOfficeClass.Configuration
{
}

namespace POSMySQL
{
}

namespace ASP
{
}
