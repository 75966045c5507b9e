<%@ Page Language="C#" AutoEventWireup="true" Inherits="ScheduleSequenceApply" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <asp:Label ID="LabelSeparatorScale" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelScale" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxScale" runat="server" ValueField="IdProfile" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelErroNome" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDaysToUse" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToRepeat" runat="server">
        <DropDownWindowTemplate>
            <dx:ASPxListBox ID="listBoxDaysToRepeat" runat="server" SelectionMode="CheckColumn" ValueField="Id" TextField="Name" />
        </DropDownWindowTemplate>
    </dx:ASPxDropDownEdit>
    <asp:Label ID="LabelSeparatorScheduleSequence" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelScheduleSequence" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxScheduleSequence" runat="server" ValueField="IdScheduleSequence" TextField="Name" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxScheduleSequence_SelectedIndexChanged" />
    <dx:ASPxLabel ID="ASPxLabelNumber" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxNumber" runat="server" ValueField="Number" TextField="Number" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSequence" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewSequentialScales" runat="server" KeyFieldName="IdSsElement"><SettingsPager Mode="ShowAllRecords" /><Columns>
        <dx:GridViewDataTextColumn FieldName="Number" /><dx:GridViewDataTextColumn FieldName="Schedule.Name" />
    </Columns></dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonClear" runat="server" OnClick="ASPxButtonClear_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
