/*
 * Declares a public class with no members, so its instances carry no data.
 */
namespace time.track.logic.Dtos
{
    public class MaterialRequestMessageListDto
    {
    }
}
