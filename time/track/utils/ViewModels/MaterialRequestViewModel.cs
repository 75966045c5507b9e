/*
 * Wraps a MaterialRequestDto for display: the request id, employee, option and status properties
 * read and write straight through to the wrapped DTO, while name, photo URL, number and department
 * live only on the view model, starting empty or zero until filled, for example by
 * MergeEmployeeDisplayInfo.
 */
using System;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    public class MaterialRequestViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// Starts as a new DTO so the pass-through properties work on a fresh instance; setting it
        /// to null makes each of them throw.
        /// </summary>
        public MaterialRequestDto MaterialRequest { get; set; } = new MaterialRequestDto();

        public Guid IdMaterialRequest
        {
            get { return MaterialRequest.IdMaterialRequest; }
            set { MaterialRequest.IdMaterialRequest = value; }
        }

        /// <summary>
        /// Maps onto the DTO's IdEmployees, the key MergeEmployeeDisplayInfo matches on.
        /// </summary>
        public Guid IdEmployee
        {
            get { return MaterialRequest.IdEmployees; }
            set { MaterialRequest.IdEmployees = value; }
        }

        public Guid? IdMaterialRequestOptions
        {
            get { return MaterialRequest.IdMaterialRequestOptions; }
            set { MaterialRequest.IdMaterialRequestOptions = value; }
        }

        public int Status
        {
            get { return MaterialRequest.Status; }
            set { MaterialRequest.Status = value; }
        }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Number { get; set; }

        public string DepartmentName { get; set; } = string.Empty;
    }
}
