/*
 * Numbers the mail fields; these values, written as strings, key each imported mail record's
 * fields.
 */
namespace Beltator.Entities
{
    public enum EmailProperties
    {
        Subject = 0x01 + 24,
        To      = 0x01 + 21,
        From    = 0x01 + 19,
        Body    = 0x01 + 25,
        Sent    = 0x01 + 20,
        CC      = 0x01 + 22,
        BCC     = 0x01 + 23
    }

}
