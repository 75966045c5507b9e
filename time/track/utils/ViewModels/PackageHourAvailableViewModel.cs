/*
 * Presents an hour-package entry for the approvals list by wrapping a HourPackageDto, which is
 * null until assigned. IdEmployee, IdHoursPackage, Date and Balance pass through to the DTO.
 * BalanceHoursFormat renders Balance as signed hours and minutes, and the display fields are
 * stored here.
 */
using System;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    /// <summary>
    /// DTO para Pacote de Horas Disponíveis - versão otimizada para listagem na Caixa de Aprovações
    /// Contém apenas os campos necessários para o HTML, sem os pesados campos JSON
    /// </summary>
    public class PackageHourAvailableViewModel : IHasEmployeeDisplayInfo
    {
        public HourPackageDto HourPackage { get; set; }

        public Guid IdEmployee
        {
            get { return HourPackage.IdEmployee; }
            set { HourPackage.IdEmployee = value; }
        }

        public Guid IdHoursPackage
        {
            get { return HourPackage.IdHoursPackage; }
            set { HourPackage.IdHoursPackage = value; }
        }

        public DateTime Date
        {
            get { return HourPackage.Date; }
            set { HourPackage.Date = value; }
        }

        public float Balance
        {
            get { return HourPackage.Balance; }
            set { HourPackage.Balance = value; }
        }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Number { get; set; }

        public string DepartmentName { get; set; } = string.Empty;

        public string BalanceHoursFormat
        {
            get
            {   
                // Balance is read as minutes and truncated toward zero. For example, -125.7
                // becomes -125, giving the sign "-", 2 hours and 5 minutes, so "-02:05". -0.5
                // truncates to 0 and shows "00:00" with no sign. 6000 gives "100:00", since D2
                // only pads.
                int minutosInteiro = (int)Balance;
                string sinal = minutosInteiro < 0 ? "-" : "";
                int minutosAbs = Math.Abs(minutosInteiro);
                int horas = minutosAbs / 60;
                int minutosRestantes = minutosAbs % 60;
                return $"{sinal}{horas:D2}:{minutosRestantes:D2}";
            }
        }
    }
}
