<%@ Page Language="C#" AutoEventWireup="true" Inherits="MaterialSetBranch" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>MaterialSetBranch</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Label ID="Label1" runat="server" />
        <a href="javascript:history.back()"><asp:Label ID="Label2" runat="server" /></a>
        <h3><asp:Label ID="Label3" runat="server" /></h3>
        <asp:UpdatePanel ID="updatepanel9" runat="server">
            <ContentTemplate>
                <asp:LinkButton ID="LinkButtonselectAllBranch" runat="server" Text="เลือกทั้งหมด" OnClick="LinkBranchSelect_Click" />
                <asp:LinkButton ID="LinkButtondeleteAllBranch" runat="server" Text="ล้างทั้งหมด" OnClick="LinkBranchClear_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <asp:GridView ID="GvBranch" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:TemplateField><ItemTemplate><asp:CheckBox ID="ckID" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:BoundField DataField="ProductLevelID" HeaderText="ID" />
                        <asp:BoundField DataField="ProductLevelCode" />
                        <asp:BoundField DataField="ProductLevelName" />
                    </Columns>
                </asp:GridView>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Button ID="bntDeleteShop" runat="server" OnClick="bntDeleteShop_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <h3><asp:Label ID="Label4" runat="server" /></h3>
        <asp:UpdatePanel ID="UpdatePanel3" runat="server">
            <ContentTemplate>
                <asp:LinkButton ID="LinkBranchSelectA" runat="server" Text="เลือกทั้งหมด" OnClick="LinkBranchSelectA_Click" />
                <asp:LinkButton ID="LinkBranchClearA" runat="server" Text="ล้างทั้งหมด" OnClick="LinkBranchClearA_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:GridView ID="GvProductleve" runat="server" AutoGenerateColumns="false" OnRowDataBound="GvProductleve_RowDataBound">
                    <Columns>
                        <asp:TemplateField><ItemTemplate><asp:CheckBox ID="ckID" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:BoundField DataField="ProductLevelID" HeaderText="ID" />
                        <asp:BoundField DataField="ProductLevelCode" />
                        <asp:BoundField DataField="ProductLevelName" />
                    </Columns>
                </asp:GridView>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:Button ID="bntOk" runat="server" OnClick="bntOk_Click" />
    </form>
    <script type="text/javascript"><%= script %></script>
</body>
</html>
