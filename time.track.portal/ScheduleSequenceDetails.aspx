<%@ Page Language="C#" AutoEventWireup="true" Inherits="ScheduleSequenceDetails" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
        <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="Button1_Click" />
        <dx:ASPxButton ID="ASPxButtonSave" runat="server" OnClick="ButtonNew_Click" />
        <p><dx:ASPxLabel ID="ASPxLabelCode" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelNumberDays" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditNumberDays" runat="server" AutoPostBack="true" OnValueChanged="ASPxSpinEditNumberDays_ValueChanged" /></p>
        <p><dx:ASPxCheckBox ID="ASPxCheckBoxEnable" runat="server" /></p>
        <dx:ASPxButton ID="ASPxButtonClear" runat="server" OnClick="ASPxButtonClear_Click" />
        <dx:ASPxGridView ID="ASPxGridViewSequentialScales" runat="server" KeyFieldName="IdSsElement" OnRowUpdating="ASPxGridViewSequentialScales_RowUpdating">
            <Columns>
                <dx:GridViewCommandColumn Name="edit" ShowEditButton="true" />
                <dx:GridViewDataTextColumn FieldName="Number" Name="number" ReadOnly="true" />
                <dx:GridViewDataComboBoxColumn FieldName="IdSchedule"><PropertiesComboBox TextField="Name" ValueField="IdSchedules" /></dx:GridViewDataComboBoxColumn>
            </Columns>
        </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
