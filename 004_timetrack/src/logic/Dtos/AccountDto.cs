namespace time.track.logic.Dtos
{
    public class AccountDto
    {
        public string ConnectionString { get; set; }
    }
}
