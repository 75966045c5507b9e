/*
 * Presents one movement record for the approvals inbox and the approve-movements modal by wrapping
 * a MovementDto. The identity, date, device, type, direction, justification and approval
 * properties read and write the wrapped Movement, so edits here change that DTO. Number,
 * AlreadyApproved, AlreadyApprovedByLower, Name, PhotoUrl, DepartmentName, WhoApproved and Zone
 * are filled in separately and are stored only on this object.
 */
using System;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    /// <summary>
    /// ViewModel de Movimentos para uso na Caixa de Entrada "Aprovações"
    /// Versão otimizada - carrega apenas campos necessários para exibição
    /// </summary>
    public class MovementsViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// Movement has no initializer, so it is null until assigned. Before then, every delegating
        /// property throws NullReferenceException.
        /// </summary>
        public MovementDto Movement { get; set; }

        public Guid IdEmployee
        {
            get { return Movement.IdEmployee; }
            set { Movement.IdEmployee = value; }
        }
        public DateTime Date
        {
            get { return Movement.Date; }
            set { Movement.Date = value; }
        }
        public Guid Device
        {
            get { return Movement.Device; }
            set { Movement.Device = value; }
        }
        public Guid IdUser
        {
            get { return Movement.IdUser; }
            set { Movement.IdUser = value; }
        }
        public Guid MovimentType
        {
            get { return Movement.MovimentType; }
            set { Movement.MovimentType = value; }
        }
        public Guid IdMovimentsDirection
        {
            get { return Movement.IdMovimentsDirection; }
            set { Movement.IdMovimentsDirection = value; }
        }
        public string Justification
        {
            get { return Movement.Justification; }
            set { Movement.Justification = value; }
        }

        // Campos adicionais para o modal "Aprovar Batidas"
        public int Number { get; set; }
        /// <summary>
        /// IdMoviments is the DTO's own key, distinct from IdEmployee and IdUser above.
        /// </summary>
        public Guid IdMoviments
        {
            get { return Movement.IdMoviments; }
            set { Movement.IdMoviments = value; }
        }
        public bool Approved
        {
            get { return Movement.Approved; }
            set { Movement.Approved = value; }
        }
        public bool ApprovedBySuperior
        {
            get { return Movement.ApprovedBySuperior; }
            set { Movement.ApprovedBySuperior = value; }
        }
        public bool Ignored
        {
            get { return Movement.Ignored; }
            set { Movement.Ignored = value; }
        }
        /// <summary>
        /// AlreadyApproved and AlreadyApprovedByLower are plain flags with no link to Approved or
        /// ApprovedBySuperior on the DTO, so whoever builds the model must set them.
        /// </summary>
        public bool AlreadyApproved { get; set; }
        public bool AlreadyApprovedByLower { get; set; }

        // Campos adicionais para exibição
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;

        public string DepartmentName { get; set; } = string.Empty;

        public string WhoApproved { get; set; } = string.Empty;

        public string Zone { get; set; } = string.Empty;
    }
}
