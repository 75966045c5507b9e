<%@ Page Language="C#" AutoEventWireup="true" Inherits="AlarmDetails" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
        <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
        <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
        <p><dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" /></p>
        <p><dx:ASPxCheckBox ID="ASPxCheckBoxEnable" runat="server" /> <dx:ASPxCheckBox ID="ASPxCheckBoxRepeat" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxRepeat_CheckedChanged" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelDaysToRepeat" runat="server" />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToRepeat" runat="server"><DropDownWindowTemplate>
                <dx:ASPxListBox ID="listBoxDaysToRepeat" runat="server" SelectionMode="CheckColumn" ValueField="Id" TextField="Name" />
            </DropDownWindowTemplate></dx:ASPxDropDownEdit></p>
        <p><dx:ASPxLabel ID="ASPxLabel6" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditDate" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelTime" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditTime" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelSecondsToPlay" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditSecondsToPlay" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelRelay" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditRelay" runat="server" /></p>
        <p><dx:ASPxCheckBox ID="ASPxCheckBoxAllDevices" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelDevices" runat="server" />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate>
                <dx:ASPxListBox ID="listBox" runat="server" SelectionMode="CheckColumn" ValueField="IdDevices" TextField="Name" />
            </DropDownWindowTemplate></dx:ASPxDropDownEdit></p>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
