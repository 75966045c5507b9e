<%@ Page Language="C#" AutoEventWireup="true" Inherits="EmployeeDetails" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" /> <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxPageControl ID="ASPxPageControl1" runat="server">
        <TabPages>
            <dx:TabPage Name="DadosFunc" Text="DadosFunc"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxLabel ID="ASPxLabelNum" runat="server" /> <dx:ASPxSpinEdit ID="ASPxTextBoxNumber" runat="server" NumberType="Integer" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxDepartment" runat="server" TextField="Name" ValueField="IdDepartment" ValueType="System.Guid" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelDateBirth" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditBirth" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelEntryDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditEntry" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelPrimaveraCode" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxPrimaveraCode" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelAddress" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxAddress" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelPostalCode" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxPostalCode" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelMobilePhone" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxMobilePhone" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelPersonalEmail" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxPersonalEmail" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButtonDeletePersonalData" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabeAge" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel40" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelAcademicDegree" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelActiveDir" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelAgeShow" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelChilds" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelCity" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelCountry" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelDef" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelDependenceNumber" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelExitDate" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelFiscalNumber" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelGender" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHousePhone" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelIdentityTicket" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelIdentityTicket2" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelIdentityTicketDate" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelIdentityTicketPlace" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelIdentityTicketType1" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelIdentityTicketType2" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelMaritalStatus" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelNationality" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelNotas" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelPassportCountry" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelServiceShow" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelSocialSecurity" runat="server" /></p>
                <p><dx:ASPxRadioButtonList ID="ASPxRadioButtonListDeficient" runat="server" ValueType="System.Int32" RepeatDirection="Horizontal"><Items><dx:ListEditItem Value="0" /><dx:ListEditItem Value="1" /></Items></dx:ASPxRadioButtonList></p>
                <p><dx:ASPxRadioButtonList ID="ASPxRadioButtonListGender" runat="server" ValueType="System.Int32" RepeatDirection="Horizontal"><Items><dx:ListEditItem Value="0" /><dx:ListEditItem Value="1" /></Items></dx:ASPxRadioButtonList></p>
                <p><dx:ASPxRadioButtonList ID="ASPxRadioButtonListMaritalStatus" runat="server" ValueType="System.Int32" RepeatDirection="Horizontal"><Items><dx:ListEditItem Value="0" /><dx:ListEditItem Value="1" /><dx:ListEditItem Value="2" /><dx:ListEditItem Value="3" /><dx:ListEditItem Value="4" /><dx:ListEditItem Value="5" /></Items></dx:ASPxRadioButtonList></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Contats" Text="Contats"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxContacts" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel17" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel18" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel19" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel20" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel21" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel22" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel23" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel24" runat="server" /></p>
                <p><asp:Label ID="LabelContact" runat="server" /></p>
                <p><asp:Label ID="LabelEmergencies" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Company" Text="Company"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonDeleteEmployeeWorkCity" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel15" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel28" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel29" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel30" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel31" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel32" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel33" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel34" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel4" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel9" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelCompanyName" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelCompanyNumber" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelGmtTime" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelInitials" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelInsuranceCompany" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelInsuranceEndDate" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelInsurancePolicy" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelInsuranceStartDate" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelInsuranceType" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelPharmaceuticalAssociationProfessionalCard" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelPharmaceuticalAssociationRegistrationNumber" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelPrice" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelRegime" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="DadosUser" Text="DadosUser"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButton32" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButtonDeleteFaces" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButtonDeleteFingerPrints" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAdminApproval" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAllReasonsAvailable" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticApproval" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxChangePasswordNextLogin" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxNeed2FA" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel10" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel11" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel12" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel13" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel36" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel6" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel8" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelDeviceName" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelDeviceNumber" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelReason" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Career" Text="Career"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButton3" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButtonDeleteCareer" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButtonDeleteProfile" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Leader" Text="Leader"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonServicesDelete" runat="server" /></p>
                <p><asp:Label ID="LabelServices" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Ferias" Text="Ferias"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonDeleteVacationsNotAllowed" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButtonDeleteVacationsResume" runat="server" /></p>
                <p><asp:Label ID="LabelVacationsLegendD" runat="server" /></p>
                <p><asp:Label ID="LabelVacationsLegendE" runat="server" /></p>
                <p><asp:Label ID="LabelVacationsNotAllowed" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Horarios" Text="Horarios"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButton5" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButton6" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule" runat="server" /></p>
                <p><dx:ASPxButton ID="ButtonAddNewSchedule" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="AiSchedule" Text="AiSchedule"><ContentCollection><dx:ContentControl>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="accessMethods" Text="accessMethods"><ContentCollection><dx:ContentControl>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="PackageHours" Text="PackageHours"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonClearPackageHours" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButtonPackageHoursRemoveBalance" runat="server" /></p>
                <p><asp:Label ID="LabelPackageHours" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="PackageHoursConfigs" Text="PackageHoursConfigs"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAutoApprove" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAutoUsePackage" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAutoUsePackageDelays" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxDefaultHourPackage" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxHolidayFullDay" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageNeedEmployeeJustification" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageNotCount" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxNegativeValues" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxPackageDiffer" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxPermitDiscount" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxPermitDiscountFullDay" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabel38" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelDaysPackageNeg" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelDaysPackagePos" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageFirstHourPercentage" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageFirstToExtraHours" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageFirstToPackageHours" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageHolidayFixedValue" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageHolidayMinTimeToUseFixedValue" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageHolidayPercentage" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageMaxDayMinutesNegative" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageMaxMonthMinutesNegative" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageMaxQuarterPass" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageSaturdayPercentage" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageSecondHourPercentage" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageSundayPercentage" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHourPackageThirdHourPercentage" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelHoursPackagePercent" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelMaxTime" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelMaxValue" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelMinMonth" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelMinTime" runat="server" /></p>
                <p><dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstToExtraHours" runat="server" /></p>
                <p><dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstToPackageHours" runat="server" /></p>
                <p><dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayFixedValue" runat="server" /></p>
                <p><dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue" runat="server" /></p>
                <p><dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours" runat="server" /></p>
                <p><dx:ASPxSpinEdit ID="ASPxSpinEditHoursPackagePercent" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="contingents" Text="contingents"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButton13" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButton9" runat="server" /></p>
                <p><asp:Label ID="LabelContigent" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Documents" Text="Documents"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonDeleteDocument" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButtonDownloadDocument" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="AptitudeExams" Text="AptitudeExams"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonDeleteAptitudeExamEmployee" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="OperationReq" Text="OperationReq"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonDeleteEmployeeOperationalSkill" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Skills" Text="Skills"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonDeleteEmployeeSkill" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Contract" Text="Contract"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonDeleteContracts" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Training" Text="Training"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonDeleteTraining" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="AutomaticInsOuts" Text="AutomaticInsOuts"><ContentCollection><dx:ContentControl>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Parameters" Text="Parameters"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAllowDrag" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAllowMobileMovement" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAllowOfflineMovements" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAllowPortalMovement" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAllowTeleworkMovement" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxDifferParameters" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxExtraHoursIgnored" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxHolidaysIgnored" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxNeedToSendDetails" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxNotAllowRemoveSendPosition" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxRemoveLunchHour" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxRemoveLunchHourWithoutMoviments" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxfourMovesADay" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxoneMoveADay" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxtwoMovesADay" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelEndHourNoc" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelInitHourNoc" runat="server" /></p>
                <p><dx:ASPxLabel ID="ASPxLabelNoExport" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Zones" Text="Zones"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonZonesDelete" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAllZones" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Tasks" Text="Tasks"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButton31" runat="server" /></p>
                <p><dx:ASPxButton ID="ASPxButtonTasksDelete" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAllowAllTasks" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxAllowCloseTasks" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxallScalesAvailable" runat="server" /></p>
                <p><dx:ASPxCheckBox ID="ASPxCheckBoxallSectorsAvailable" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="Salary" Text="Salary"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonSalaryDelete" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
            <dx:TabPage Name="DocumentsType" Text="DocumentsType"><ContentCollection><dx:ContentControl>
                <p><dx:ASPxButton ID="ASPxButtonDocumentsTypeDelete" runat="server" /></p>
            </dx:ContentControl></ContentCollection></dx:TabPage>
        </TabPages>
    </dx:ASPxPageControl>
</asp:Content>
