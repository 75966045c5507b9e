<%@ Page Language="C#" AutoEventWireup="true" Inherits="ScheduleList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
        <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
        <uc:GenericExport ID="btnExport" runat="server" />
        <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdSchedules" OnRowDeleting="ASPxGridView1_RowDeleting" OnHtmlDataCellPrepared="ASPxGridView1_HtmlDataCellPrepared">
            <Columns>
                <dx:GridViewCommandColumn Name="delete" ShowDeleteButton="true">
                    <CustomButtons><dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" /><dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" /></CustomButtons>
                </dx:GridViewCommandColumn>
                <dx:GridViewDataTextColumn FieldName="Name" Name="colorPreview" />
                <dx:GridViewDataTextColumn FieldName="Abbreviation" />
                <dx:GridViewDataTextColumn FieldName="Description" Name="description" />
            </Columns>
        </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
