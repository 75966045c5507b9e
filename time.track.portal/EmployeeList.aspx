<%@ Page Language="C#" AutoEventWireup="true" Inherits="EmployeeList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ButtonNew_Click" />
            <dx:ASPxLabel ID="ASPxLabelDepartment" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxDisable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxDisable_CheckedChanged" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
            <uc:GenericExport ID="btnExport" runat="server" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployees" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared"
                OnCustomButtonInitialize="ASPxGridView1_CustomButtonInitialize" OnCustomButtonCallback="ASPxGridView1_CustomButtonCallback">
                <Columns>
                    <dx:GridViewCommandColumn>
                        <CustomButtons>
                            <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                            <dx:GridViewCommandColumnCustomButton ID="processOnServerCustomButtonEnable" Text="Enable" />
                            <dx:GridViewCommandColumnCustomButton ID="processOnServerCustomButtonDisable" Text="Disable" />
                        </CustomButtons>
                    </dx:GridViewCommandColumn>
                    <dx:GridViewDataTextColumn FieldName="Number" />
                    <dx:GridViewDataTextColumn FieldName="Name" />
                    <dx:GridViewDataTextColumn FieldName="DepartmentName" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
