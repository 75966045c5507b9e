<%@ Page Language="C#" AutoEventWireup="true" Inherits="DashboardCountPeople" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <p><dx:ASPxLabel ID="ASPxLabelAccessZones" runat="server" />
        <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate>
            <dx:ASPxListBox ID="listBox" runat="server" SelectionMode="CheckColumn" ValueField="IdAccessZones" TextField="Name" />
        </DropDownWindowTemplate></dx:ASPxDropDownEdit>
        <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" /></p>
    <div id="div_count_people" runat="server" visible="false">
        <p><dx:ASPxLabel ID="ASPxLabelLotation" runat="server" /> <dx:ASPxLabel ID="ASPxLabelLotationValue" runat="server" /></p>
        <p><dx:ASPxImage ID="ASPxImageEntries" runat="server" /> <dx:ASPxLabel ID="ASPxLabelEntries" runat="server" /> <dx:ASPxLabel ID="ASPxLabelEntriesValue" runat="server" /></p>
        <p><dx:ASPxImage ID="ASPxImageExits" runat="server" /> <dx:ASPxLabel ID="ASPxLabelExits" runat="server" /> <dx:ASPxLabel ID="ASPxLabelExitsValue" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelTotal" runat="server" /> <dx:ASPxImage ID="ASPxImageGreen" runat="server" /> <dx:ASPxImage ID="ASPxImageRed" runat="server" /></p>
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdCountPeople" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Zone" />
            <dx:GridViewDataTextColumn FieldName="Device" />
            <dx:GridViewDataDateColumn FieldName="RegisterDate" />
            <dx:GridViewDataTextColumn FieldName="NumberEntryExit" />
            <dx:GridViewDataTextColumn FieldName="MovimentTypeImg">
                <DataItemTemplate>
                    <asp:Image ID="ImageHasDone" runat="server" AlternateText="&#8593;" />
                    <asp:Image ID="ImageNotHasDone" runat="server" AlternateText="&#8595;" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <p><dx:ASPxLabel ID="ASPxLabelDevice" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxDevice" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelnumberEntries" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditnumberEntries" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelnumberExits" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditnumberExits" runat="server" />
        <dx:ASPxButton ID="ASPxButtonManualValues" runat="server" OnClick="ASPxButtonManualValues_Click" /></p>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
