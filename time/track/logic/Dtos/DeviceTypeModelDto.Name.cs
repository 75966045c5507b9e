
namespace time.track.logic.Dtos
{
    /// <summary>The brand's or the model's name (tables DevicesTypeBrand, DevicesTypeModel).</summary>
    public partial class DeviceTypeModelDto
    {
        public string Name { get; set; }
    }
}
