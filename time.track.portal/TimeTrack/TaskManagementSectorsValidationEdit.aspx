<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTrack.TaskManagementSectorsValidationEdit" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <p><dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit_DateChanged" />
               <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit_DateChanged" />
               <dx:ASPxCheckBox ID="ASPxCheckBoxShowApproved" runat="server" Text="Aprovados" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxShowApproved_CheckedChanged" />
               <dx:ASPxCheckBox ID="ASPxCheckBoxShowAll" runat="server" Text="Todos" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxShowAll_CheckedChanged" /></p>
            <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" Text="Aprovar" OnClick="ASPxButtonApproveSelected_Click" />
            <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" Text="Eliminar" OnClick="ASPxButtonDeleteSelected_Click" />
            <dx:ASPxGridView ID="gridExceptionList" runat="server" KeyFieldName="idTaskManagementEmployeesOrMachinesMovements" OnRowUpdating="gridExceptionList_RowUpdating" OnHtmlRowCreated="gridExceptionList_HtmlRowCreated">
                <Columns>
                    <dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowEditButton="true" />
                    <dx:GridViewDataTextColumn FieldName="code" ReadOnly="true" />
                    <dx:GridViewDataTextColumn FieldName="name" ReadOnly="true" />
                    <dx:GridViewDataTextColumn FieldName="employee" ReadOnly="true" />
                    <dx:GridViewDataTextColumn FieldName="startTime" />
                    <dx:GridViewDataTextColumn FieldName="endTime" />
                    <dx:GridViewDataTextColumn FieldName="extraHoursTime" />
                    <dx:GridViewDataTextColumn FieldName="breakHoursTime" />
                    <dx:GridViewDataTextColumn FieldName="driveHoursTime" />
                    <dx:GridViewDataTextColumn FieldName="observations" />
                    <dx:GridViewDataCheckColumn FieldName="approved" />
                    <dx:GridViewDataTextColumn Name="Delete" FieldName="idTaskManagementEmployeesOrMachinesMovements" ReadOnly="true">
                        <DataItemTemplate>
                            <asp:ImageButton ID="ImageButtonDelete" runat="server" AlternateText="-" CommandArgument='<%# Eval("idTaskManagementEmployeesOrMachinesMovements") %>' OnCommand="ImageButtonDelete_Command" />
                        </DataItemTemplate>
                    </dx:GridViewDataTextColumn>
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
