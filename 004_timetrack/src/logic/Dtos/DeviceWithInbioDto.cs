namespace time.track.logic.Dtos
{
    public partial class DeviceWithInbioDto
    {
        public string Id { get; set; }
    }
}
