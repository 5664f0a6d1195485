/*
 * A serializable record that ties a level number to an interlocutor and a character list.
 */
using System.Collections.Generic;

namespace HistoryDialogs
{
    [System.Serializable]
    public class DialogStructure
    {
        public int LevelNumber;
        public Chars InterlocutorType;
        public List<Chars> CharsList;
    }
}
