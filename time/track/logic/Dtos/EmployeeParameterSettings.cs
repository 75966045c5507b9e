using System;

namespace time.track.logic.Dtos
{
    public class EmployeeParameterSettings
    {
        /// <summary>
        /// These two flags sit alongside OneMoveADay, TwoMovesADay and FourMovesADay, which cover
        /// similar ground; nothing here stops conflicting combinations.
        /// </summary>
        public bool MandatoryToMake2Movements { get; set; }
        public bool MandatoryToMake4Movements { get; set; }
        //Horas extra noturnas
        public DateTime ExtraHourNightShift { get; set; }
        /// <summary>
        /// Only the time of day of the night-shift start and end is meaningful. The end can be
        /// earlier than the start when the window crosses midnight.
        /// </summary>
        public DateTime ExtraHourNightShiftEnd { get; set; }
        public bool DifferentTypeExtraHours { get; set; }
        public bool DifferentParameters { get; set; }
        public bool DifferentPackageHoursConfigurations { get; set; }
        public int MinExtraHoursToExport { get; set; }
        public bool AllowMobileMovement { get; set; }
        public bool AllowPortalMovement { get; set; }
        public bool AllowTeleworkMovement { get; set; }
        public bool AllowDrag { get; set; }
        public bool NotAllowRemoveSendPosition { get; set; }
        public bool NeedToSendDetails { get; set; }
        /// <summary>
        /// Meant to hold a GmtTimeDto.Id, a system time zone identifier, not the display name.
        /// </summary>
        public string? GmtTime { get; set; } // Fuso horario
        public bool RequiredApprovalMovementsOutsideSchedule { get; set; } // Pedido de aprovação em movimentos fora de horario
        public bool RejectedMovementsOutsideScheduleCreateMovementOnSchedule { get; set; } // Nos movimentos Rejeitados fora de horario criar movimentos dentro do horario
        public bool AllowOfflineMovements { get; set; } // Permitir Mobile offline
        public bool SendDriveStatus { get; set; } // Mandar Status Drive
        public bool MandatoryChooseTask { get; set; } // Obrigar Escolher Tarefa
        public bool OneMoveADay { get; set; } // 1 move por dia
        public bool TwoMovesADay { get; set; } // 2 moves por dia
        public bool FourMovesADay { get; set; } // 4 moves por dia
        public bool NotShowMap { get; set; } // Não visualizar mapa
        public bool HoursPackage { get; set; } // Pacote de horas
        public bool HoursPackageAutomaticallyApproved { get; set; } // Aprovar automaticamente os Pacotes de Horas
        public bool HoursPackageNegativeValues { get; set; } // Os Pacotes de Horas têm valores negativos
        public string HourPackageDayToUse { get; set; } // Relatório com dias a usar no Pacote de horas
        public string HourPackageDayToUseNegative { get; set; } // Relatório com dias a usar no Pacote de horas negativo
        public bool HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork { get; set; } // Permitir descontar quando o trabalho efetivo for menor que o trabalho expectavel
        public bool HourPackageUseAutomaticallyAbsences { get; set; } // Usar automaticamente nos Pacotes de Horas as ausências
        public bool HourPackageUseAutomaticallyDelays { get; set; } // Usar automaticamente nos Pacotes de Horas os atrasos
        public bool HourPackagePermitDiscountFullDayOfAbsence { get; set; } // Permitir descontar Dia completo de ausencia
        /// <summary>
        /// These limits are counted in minutes, while the percentage fields hold whole numbers such
        /// as 50 for 50%.
        /// </summary>
        public int HourPackageMaxDayMinutes { get; set; } // Minutos maximo por dia
        public int HourPackageMaxMonthMinutes { get; set; } // Minutos maximo por mês
        public int HourPackageMaxMonthPass { get; set; } // Saida máxima por mês
        public int HourPackageMinDayMinutes { get; set; } // Minutos minimo por dia
        public bool HourPackageFullDayHoliday { get; set; } // Cada dia de feriado em que a pessoa não precisa trabalhar conta como dia completo
        public bool HourPackageNotCountNightWork { get; set; } // Não conta percentagens adicionais no trabalho noturno
        /// <summary>
        /// Two int fields pick the consumption order. Nothing here keeps both from being set at the
        /// same time.
        /// </summary>
        public int HourPackageFirstToExtraHours { get; set; } // Consumir 1º Pacote de Horas e depois, Horas Extra
        public int HourPackageFirstToPackageHours { get; set; } // Consumir 1º Horas Extra e depois, Pacote de Horas
        public int HoursPackagePercent { get; set; } // Percentagem do pacote de horas
        public int HourPackageMaxQuarterPass { get; set; } // Máximo de saidas por trimestre
        public int HourPackageMaxDayMinutesNegative { get; set; } // Máximo por dia
        public int HourPackageMaxMonthMinutesNegative { get; set; } // Máximo por mês
        /// <summary>
        /// A percentage of the first hour. For example, 50 would bank 30 minutes for each extra
        /// hour.
        /// </summary>
        public int HourPackageNumberOfMinutesToAccumulateForEachExtraHours { get; set; } // Número de minutos a acumular por cada hora extra (em % da 1ªh)
        public string HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours { get; set; } // Dias a utilizar nas Horas Extra
        public bool HourPackageOnlyUnroundedTimeOfExtraHoursCounts { get; set; } // Apenas sobre o tempo não arredondado à hora seguinte das horas extra
        public int HourPackageFirstHourPercentage { get; set; } // 1ª Hora % Percentagem Coeficiente
        public int HourPackageSecondHourPercentage { get; set; } // 2ª Hora % Percentagem Coeficiente
        public int HourPackageThirdHourPercentage { get; set; } // 3ª Hora % Percentagem Coeficiente
        public int HourPackageSaturdayPercentage { get; set; } // Sabado % Percentagem Coeficiente
        public int HourPackageSundayPercentage { get; set; } // Domingo % Percentagem Coeficiente
        public int HourPackageHolidayPercentage { get; set; } // Feriado % Percentagem Coeficiente
        public bool HourPackageNeedEmployeeJustification { get; set; } // Obrigar o funcionário a justificar no caso de uma ausência
        public int HourPackageHolidayFixedValue { get; set; } // Feriado valor fixo de minutos
        public int HourPackageHolidayMinTimeToUseFixedValue { get; set; } // Feriado tempo útil mínimo para utilizar valor fixo
        public bool PackageHourDay { get; set; } // Pacote de Horas dia
        public bool NeedToBeInZoneForMovimentsBeAccepted { get; set; } // O sistema verifica se a pessoa esta na zona da morada caso a pessoa exista, caso contrário as marcações são enviadas para apreciação nas Biometrias Offline
    }
}
