<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.Employees.PanelEditMoviments" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <script>function showPanelNew() { window.location = '<%= ResolveUrl("~/time/track_portal/Employees/PanelAddMoviments.aspx") %>'; }</script>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelNumberText" runat="server" /><dx:ASPxLabel ID="ASPxLabelNumber" runat="server" /><br />
            <dx:ASPxLabel ID="ASPxLabelNameText" runat="server" /><dx:ASPxLabel ID="ASPxLabelName" runat="server" /><br />
            <dx:ASPxLabel ID="ASPxLabelDateText" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit_DateChanged" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAccessMovements" runat="server" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
            <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ASPxButtonNew_Click" />
            <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" /><br />
            <div id="divMov1" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime1" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit1" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType1" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType1" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification1" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification1" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones1" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones1" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment1" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment1" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified1" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime1" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete1" runat="server" OnClick="ASPxButtonDelete1_Click" />
            </div>
            <div id="divMov2" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime2" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit2" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType2" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType2" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification2" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification2" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones2" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones2" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment2" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment2" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified2" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime2" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete2" runat="server" OnClick="ASPxButtonDelete2_Click" />
            </div>
            <div id="divMov3" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime3" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit3" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType3" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType3" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification3" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification3" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones3" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones3" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment3" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment3" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified3" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime3" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete3" runat="server" OnClick="ASPxButtonDelete3_Click" />
            </div>
            <div id="divMov4" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime4" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit4" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType4" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType4" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification4" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification4" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones4" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones4" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment4" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment4" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified4" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime4" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete4" runat="server" OnClick="ASPxButtonDelete4_Click" />
            </div>
            <div id="divMov5" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime5" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit5" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType5" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType5" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification5" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification5" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones5" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones5" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment5" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment5" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified5" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime5" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete5" runat="server" OnClick="ASPxButtonDelete5_Click" />
            </div>
            <div id="divMov6" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime6" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit6" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType6" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType6" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification6" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification6" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones6" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones6" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment6" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment6" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified6" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime6" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete6" runat="server" OnClick="ASPxButtonDelete6_Click" />
            </div>
            <div id="divMov7" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime7" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit7" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType7" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType7" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification7" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification7" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones7" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones7" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment7" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment7" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified7" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime7" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete7" runat="server" OnClick="ASPxButtonDelete7_Click" />
            </div>
            <div id="divMov8" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime8" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit8" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType8" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType8" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification8" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification8" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones8" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones8" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment8" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment8" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified8" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime8" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete8" runat="server" OnClick="ASPxButtonDelete8_Click" />
            </div>
            <div id="divMov9" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime9" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit9" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType9" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType9" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification9" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification9" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones9" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones9" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment9" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment9" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified9" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime9" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete9" runat="server" OnClick="ASPxButtonDelete9_Click" />
            </div>
            <div id="divMov10" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime10" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit10" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType10" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType10" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification10" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification10" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones10" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones10" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment10" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment10" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified10" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime10" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete10" runat="server" OnClick="ASPxButtonDelete10_Click" />
            </div>
            <div id="divMov11" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime11" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit11" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType11" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType11" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification11" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification11" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones11" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones11" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment11" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment11" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified11" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime11" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete11" runat="server" OnClick="ASPxButtonDelete11_Click" />
            </div>
            <div id="divMov12" runat="server">
                <dx:ASPxLabel ID="ASPxLabelTime12" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit12" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelType12" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxType12" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelJustification12" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification12" runat="server" />
                <dx:ASPxLabel ID="ASPxLabelZones12" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxZones12" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxIsTimeMoviment12" runat="server" /><dx:ASPxCheckBox ID="ASPxCheckBoxIsAccessMoviment12" runat="server" />
                <dx:ASPxCheckBox ID="ASPxCheckBoxManualyClassified12" runat="server" Enabled="false" /><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreToBreakTime12" runat="server" />
                <dx:ASPxButton ID="ASPxButtonDelete12" runat="server" OnClick="ASPxButtonDelete12_Click" />
            </div>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
