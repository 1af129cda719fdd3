/*
 * Lists email fields whose member names, via ToString, become the field keys of import records.
 */
using System.Linq.Expressions;
using Beltator.Entities;
using Beltator.Client.Integration.Utils;

namespace Beltator.Entities
{
    public enum EmailProperties
    {
        Subject,
        To,
        From,
        Body,
        Sent,
        Received,
        CC,
        BCC
    }
}
