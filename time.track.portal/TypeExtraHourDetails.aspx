<%@ Page Language="C#" AutoEventWireup="true" Inherits="TypeExtraHourDetails" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxComboBox ID="ASPxComboBoxCountry" runat="server" TextField="Name" ValueField="IdCountry" AutoPostBack="true" OnValueChanged="ASPxComboBoxCountry_ValueChanged" />
            <dx:ASPxButton ID="ASPxButtonSave" runat="server" OnClick="ASPxButtonSave_Click" />
            <dx:ASPxButton ID="ASPxButtonDelete" runat="server" Text="Delete" OnClick="ASPxButtonDelete_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdTypeExtraHours" OnRowInserting="ASPxGridView1_RowInserting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowValidating="ASPxGridView1_RowValidating" OnInitNewRow="ASPxGridView1_InitNewRow" OnCellEditorInitialize="ASPxGridView1_CellEditorInitialize" >
            <Columns>
                <dx:GridViewCommandColumn ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" />
                <dx:GridViewDataTextColumn FieldName="Code" />
                <dx:GridViewDataTextColumn FieldName="Description" />
                <dx:GridViewDataSpinEditColumn FieldName="Factor"><PropertiesSpinEdit NumberType="Float" DecimalPlaces="2" /></dx:GridViewDataSpinEditColumn>
                <dx:GridViewDataSpinEditColumn FieldName="NumberHours"><PropertiesSpinEdit NumberType="Integer" /></dx:GridViewDataSpinEditColumn>
                <dx:GridViewDataCheckColumn FieldName="IsByPeriod" />
                <dx:GridViewDataTimeEditColumn FieldName="StartTime"><PropertiesTimeEdit EditFormatString="HH:mm" DisplayFormatString="HH:mm" /></dx:GridViewDataTimeEditColumn>
                <dx:GridViewDataTimeEditColumn FieldName="EndTime"><PropertiesTimeEdit EditFormatString="HH:mm" DisplayFormatString="HH:mm" /></dx:GridViewDataTimeEditColumn>
            </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
