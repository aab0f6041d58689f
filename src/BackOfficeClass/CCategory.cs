namespace BackOfficeClass
{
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
