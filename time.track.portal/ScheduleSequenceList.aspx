<%@ Page Language="C#" AutoEventWireup="true" Inherits="ScheduleSequenceList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
        <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
        <uc:GenericExport ID="btnExport" runat="server" />
        <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdScheduleSequence" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating">
            <Columns>
                <dx:GridViewCommandColumn Name="edit" ShowEditButton="true" ShowDeleteButton="true">
                    <CustomButtons><dx:GridViewCommandColumnCustomButton ID="seeButton" Text="See" /><dx:GridViewCommandColumnCustomButton ID="gridEditButton" Text="Edit" /><dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" /></CustomButtons>
                </dx:GridViewCommandColumn>
                <dx:GridViewDataTextColumn FieldName="Code" Name="code" />
                <dx:GridViewDataTextColumn FieldName="Name" Name="name" />
                <dx:GridViewDataSpinEditColumn FieldName="NumberDays" />
                <dx:GridViewDataCheckColumn FieldName="Enable" />
            </Columns>
        </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
