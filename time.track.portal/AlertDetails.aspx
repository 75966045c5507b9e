<%@ Page Language="C#" AutoEventWireup="true" Inherits="AlertDetails" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
        <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
        <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
        <p><dx:ASPxLabel ID="ASPxLabelType" runat="server" />
            <dx:ASPxComboBox ID="ASPxComboBoxType" runat="server" TextField="Name" ValueField="Value" ValueType="System.Guid" AutoPostBack="true" OnValueChanged="ASPxComboBoxType_ValueChanged" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxEnable" runat="server" Checked="true" /></p>
        <p><dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" /></p>
        <p><dx:ASPxCheckBox ID="ASPxCheckBoxAssociateWithNewEmployees" runat="server" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxonlySendIfEmployeeHasFingerPrint" runat="server" Text="Only send if the employee has a fingerprint" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxmergeEmailsIntoOne" runat="server" Text="Merge the e-mails into one" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelProperties" runat="server" Visible="false" /> <dx:ASPxSpinEdit ID="ASPxSpinProperties" runat="server" Number="0" Visible="false" />
            <dx:ASPxLabel ID="ASPxLabelPropertiesCheck" runat="server" Visible="false" />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditProperties" runat="server" Visible="false"><DropDownWindowTemplate>
                <dx:ASPxListBox ID="listBoxProperties" runat="server" SelectionMode="CheckColumn" />
            </DropDownWindowTemplate></dx:ASPxDropDownEdit></p>
        <div id="sendSettingsSection" runat="server" visible="false">
            <asp:Label ID="LabelSendInformation" runat="server" Text="Send settings" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxonlySendOnScheduledTime" runat="server" Text="Only send on the scheduled time" />
        </div>
        <p><dx:ASPxLabel ID="ASPxLabel6" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditDate" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelTime" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditTime" runat="server" /></p>
        <p><dx:ASPxCheckBox ID="ASPxCheckBoxOneTimeMonth" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxOneTimeMonth_CheckedChanged" />
            <dx:ASPxLabel ID="ASPxLabel9" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditDay" runat="server" Number="1" MinValue="1" MaxValue="31" Enabled="false" /></p>
        <p><dx:ASPxCheckBox ID="ASPxCheckBoxRepeat" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxRepeat_CheckedChanged" />
            <dx:ASPxLabel ID="ASPxLabelDaysToRepeat" runat="server" />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToRepeat" runat="server" Enabled="false"><DropDownWindowTemplate>
                <dx:ASPxListBox ID="listBoxDaysToRepeat" runat="server" SelectionMode="CheckColumn" ValueField="Id" TextField="Name" OnSelectedIndexChanged="listBoxDaysToRepeat_SelectedIndexChanged" />
            </DropDownWindowTemplate></dx:ASPxDropDownEdit></p>
        <p><asp:Label ID="LabelTemplate" runat="server"><%= infoTemplates %></asp:Label></p>
        <p><dx:ASPxLabel ID="ASPxLabel10" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxSpecificEmail" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel11" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxSMS" runat="server" /></p>
        <p><dx:ASPxCheckBox ID="ASPxCheckBoxSendEmployees" runat="server" /> <dx:ASPxCheckBox ID="ASPxCheckBoxSendEmployeesSMS" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabel16" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxSubjectEmployee" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabel4" runat="server" /> <dx:ASPxMemo ID="ASPxMemoBodyEmployee" runat="server" Rows="5" /></p>
        <p><dx:ASPxCheckBox ID="ASPxCheckBoxSendToSuperior" runat="server" /> <dx:ASPxCheckBox ID="ASPxCheckBoxSendToSuperiorSMS" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabel17" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxSubjectSuperior" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabel18" runat="server" /> <dx:ASPxMemo ID="ASPxMemoBodySuperior" runat="server" Rows="5" /></p>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
