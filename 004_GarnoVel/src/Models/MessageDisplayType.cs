/*
 * Three message display modes; an unset value defaults to None.
 */
namespace GarnoVel.Models
{
    public enum MessageDisplayType
    {
        None,
        Show,
        Detail
    }
}
