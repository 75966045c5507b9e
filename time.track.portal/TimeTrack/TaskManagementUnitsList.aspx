<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTrack.TaskManagement_TaskManagementUnitsList" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxButton ID="ASPxButtonDelete" runat="server" Text="Eliminar" OnClick="ASPxButtonDelete_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdTaskManagementUnits" OnRowInserting="ASPxGridView1_RowInserting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowValidating="ASPxGridView1_RowValidating">
                <Columns>
                    <dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true">
                        <CustomButtons><dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" /></CustomButtons>
                    </dx:GridViewCommandColumn>
                    <dx:GridViewDataTextColumn FieldName="Name" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
