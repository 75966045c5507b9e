<%@ Page Language="C#" AutoEventWireup="true" Inherits="PanelApprovalList" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><%= textMoviments %></h1>
    <dx:ASPxCheckBox ID="ASPxCheckBoxAdminApproval" runat="server" Text="Admin" />
    <dx:ASPxPageControl ID="ASPxPageControl1" runat="server">
        <TabPages>
            <dx:TabPage><ContentCollection><dx:ContentControl ID="ContentControl1" runat="server">
                <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdMoviments">
                    <Columns>
                        <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
                        <dx:GridViewDataDateColumn FieldName="Date" />
                        <dx:GridViewDataTextColumn FieldName="Justification" />
                    </Columns>
                </dx:ASPxGridView>
                <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" Text="OK" OnClick="ASPxButtonApproveSelected_Click" />
                <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" Text="X" OnClick="ASPxButtonDeleteSelected_Click" />
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage><ContentCollection><dx:ContentControl ID="ContentControl5" runat="server">
                <dx:ASPxGridView ID="ASPxGridViewAbsences" runat="server" KeyFieldName="IdAbsences">
                    <Columns>
                        <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
                        <dx:GridViewDataTextColumn FieldName="ReasonName" />
                        <dx:GridViewDataDateColumn FieldName="StartDate" />
                        <dx:GridViewDataDateColumn FieldName="EndDate" />
                    </Columns>
                </dx:ASPxGridView>
                <asp:HiddenField ID="SendA" runat="server" />
                <dx:ASPxButton ID="ASPxButtonApproveSelectedAbsences" runat="server" Text="OK" OnClick="ASPxButtonApproveSelectedAbsences_Click" />
                <dx:ASPxButton ID="ASPxButtonDeleteSelectedAbsences" runat="server" Text="X" OnClick="ASPxButtonDeleteSelectedAbsences_Click" />
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage><ContentCollection><dx:ContentControl ID="ContentControl2" runat="server">
                <dx:ASPxGridView ID="ASPxGridViewVacations" runat="server" KeyFieldName="IdVacations">
                    <Columns>
                        <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
                        <dx:GridViewDataDateColumn FieldName="StartDate" />
                        <dx:GridViewDataDateColumn FieldName="EndDate" />
                        <dx:GridViewDataTextColumn FieldName="NumberDays" />
                        <dx:GridViewDataTextColumn FieldName="Observations" />
                    </Columns>
                </dx:ASPxGridView>
                <asp:HiddenField ID="SendB" runat="server" />
                <dx:ASPxButton ID="ASPxButtonApproveSelectedVacations" runat="server" Text="OK" OnClick="ASPxButtonApproveSelectedVacations_Click" />
                <dx:ASPxButton ID="ASPxButtonDeleteSelectedVacations" runat="server" Text="X" OnClick="ASPxButtonDeleteSelectedVacations_Click" />
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage><ContentCollection><dx:ContentControl ID="ContentControl3" runat="server">
                <dx:ASPxGridView ID="ASPxGridViewExtraHours" runat="server" KeyFieldName="IdWorkResume" OnRowUpdating="ASPxGridViewExtraHours_RowUpdating">
                    <Columns>
                        <dx:GridViewCommandColumn ShowEditButton="true" />
                        <dx:GridViewDataDateColumn FieldName="Date" ReadOnly="true" />
                        <dx:GridViewDataTextColumn FieldName="ExtraHoursToDisplay" ReadOnly="true" />
                        <dx:GridViewDataCheckColumn FieldName="extraHoursAproved" />
                        <dx:GridViewDataTextColumn FieldName="Compensation" />
                        <dx:GridViewDataTextColumn FieldName="Fundament" />
                        <dx:GridViewDataTextColumn FieldName="ValidationObs" />
                    </Columns>
                </dx:ASPxGridView>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage><ContentCollection><dx:ContentControl ID="ContentControl4" runat="server">
                <dx:ASPxGridView ID="ASPxGridViewPackageHours" runat="server" KeyFieldName="IdHoursPackageResume">
                    <Columns>
                        <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
                        <dx:GridViewDataDateColumn FieldName="Date" />
                        <dx:GridViewDataTextColumn FieldName="Total" />
                    </Columns>
                </dx:ASPxGridView>
                <dx:ASPxButton ID="ASPxButtonApproveSelectedPackageHours" runat="server" Text="OK" OnClick="ASPxButtonApproveSelectedPackageHours_Click" />
                <dx:ASPxButton ID="ASPxButtonDeleteSelectedPackageHours" runat="server" Text="X" OnClick="ASPxButtonDeleteSelectedPackageHours_Click" />
            </dx:ContentControl></ContentCollection></dx:TabPage>
        </TabPages>
    </dx:ASPxPageControl>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
