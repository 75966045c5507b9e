<%@ Page Language="C#" AutoEventWireup="true" Inherits="ConsultTrackingRequests" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxSearchByOccurenceDate" runat="server" OnCheckedChanged="ASPxCheckBoxFilter_CheckedChanged" />
        <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idTrackingRequests" OnCustomColumnDisplayText="ASPxGridView1_CustomColumnDisplayText">
        <Columns>
            <dx:GridViewDataTextColumn Name="number" FieldName="number" />
            <dx:GridViewDataTextColumn Name="name" FieldName="name" />
            <dx:GridViewDataTextColumn Name="typeOfTracking" FieldName="typeOfTracking" />
            <dx:GridViewDataDateColumn Name="occurrenceDate" FieldName="occurrenceDate" Caption="Occurrence date" />
            <dx:GridViewDataDateColumn Name="dateRequest" FieldName="dateRequest" Caption="Request date" />
            <dx:GridViewDataTextColumn Name="nameEmployeesWhoMadeTheRequest" FieldName="nameEmployeesWhoMadeTheRequest" />
            <dx:GridViewDataTextColumn Name="approvedRejected" FieldName="approvedRejected" />
            <dx:GridViewDataTextColumn Name="nameEmployeeApprove" FieldName="nameEmployeeApprove" />
            <dx:GridViewDataDateColumn Name="dateApprovedRejected" FieldName="dateApprovedRejected" Caption="Approval date" />
            <dx:GridViewDataTextColumn Name="deleted" FieldName="deleted" />
            <dx:GridViewDataTextColumn Name="nameEmployeeDeleted" FieldName="nameEmployeeDeleted" />
            <dx:GridViewDataDateColumn Name="dateDeleted" FieldName="dateDeleted" Caption="Deletion date" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
