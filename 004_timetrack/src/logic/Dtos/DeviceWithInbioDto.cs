namespace time.track.logic.Dtos
{
    public class DeviceWithInbioDto
    {
        public string Id { get; set; }
    }
}
