<%@ Page Language="C#" AutoEventWireup="true" Inherits="PanelAbsenceList" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <script>function showPanel() { window.location = '<%= ResolveUrl("~/time/track/portal/PanelAbsenceDetails.aspx") %>'; }</script>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><%= textAbsences %></h1>
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxButton ID="ASPxButtonRefresh" runat="server" Text="&#8635;" OnClick="ASPxButtonRefresh_Click" />
    <dx:ASPxButton ID="ASPxButtonJustify" runat="server" OnClick="ASPxButtonJustify_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdAbsences" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating"
        OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" OnCustomButtonCallback="ASPxGridView1_CustomButtonCallback">
        <Columns>
            <dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowEditButton="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="processOnServerSeeButton" Text="..." />
                    <dx:GridViewCommandColumnCustomButton ID="gridEditButton" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataComboBoxColumn FieldName="IdReasons"><PropertiesComboBox TextField="Name" ValueField="IdReasons" ValueType="System.Guid" /></dx:GridViewDataComboBoxColumn>
            <dx:GridViewDataDateColumn FieldName="StartDate" ReadOnly="true" />
            <dx:GridViewDataDateColumn FieldName="EndDate" ReadOnly="true" />
            <dx:GridViewDataTextColumn Name="Download" FieldName="IdAbsences" ReadOnly="true">
                <DataItemTemplate>
                    <asp:ImageButton ID="ImageButtonDownload" runat="server" AlternateText="Download" CommandArgument='<%# Eval("IdAbsences") %>' OnCommand="ImageButtonDownload_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
