/*
 * Pairs a character with the key of the replica it speaks.
 */
namespace HistoryDialogs
{
    public class CharReplica
    {
        public Chars CharName;
        public string ReplicaKey;
    }
}
