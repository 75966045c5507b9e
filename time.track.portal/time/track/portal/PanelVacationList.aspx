<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.portal.PanelVacationList" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
            <dx:ASPxButton ID="ASPxButtonRefresh" runat="server" Text="Refresh" OnClick="ASPxButtonRefresh_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdVacations" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnCustomButtonCallback="ASPxGridView1_CustomButtonCallback">
            <Columns>
                <dx:GridViewCommandColumn ShowEditButton="true" ShowDeleteButton="true"><CustomButtons><dx:GridViewCommandColumnCustomButton ID="processOnServerSeeButton" Text="See" /></CustomButtons></dx:GridViewCommandColumn>
                <dx:GridViewDataTextColumn FieldName="Number" />
                <dx:GridViewDataTextColumn FieldName="Name" />
                <dx:GridViewDataDateColumn FieldName="StartDate" />
                <dx:GridViewDataDateColumn FieldName="EndDate" />
                <dx:GridViewDataTextColumn FieldName="NumberDays" />
                <dx:GridViewDataTextColumn FieldName="Observations" />
            </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
