/*
 * Keeps an ordered list of integer object ids, with no guard against duplicates, and compares or
 * subtracts such lists by membership.
 */
using System;
using System.Collections.Generic;

namespace Telvonex.RadarTracker.ObjectAnalysis
{
    [Serializable]
    public class IdList
    {
        public List<int> ObjectIdList
        {
            get;
            set;
        }

        public IdList()
        {
            ObjectIdList = new List<int>();
        }

        public IdList(int id)
        {
            ObjectIdList = new List<int>();
            ObjectIdList.Add(id);
        }

        public void Add(int id)
        {
            ObjectIdList.Add(id);
        }

        public void Add(IdList newIdList)
        {
            foreach (var id in newIdList.ObjectIdList)
            {
                ObjectIdList.Add(id);
            }
        }


        /// <summary>
        /// Returns null when both lists hold the same ids; otherwise returns a new list of this
        /// list's ids that are absent from the argument, in their original order. For example,
        /// {1,2,3} split by {2} gives {1,3}.
        /// </summary>
        public IdList Split(IdList newIdList)
        {     
            var leftIdList = new IdList();
                
            if (IsIdentical(newIdList))
            {
                return null;
            }
     
            foreach (var id in ObjectIdList)
            {
                if (!newIdList.ObjectIdList.Contains(id))
                {
                    leftIdList.Add(id);
                }                
            }

            return leftIdList;
        }

        /// <summary>
        /// True when the lengths match and every entry of the argument is found somewhere in this
        /// list.
        /// </summary>
        public bool IsIdentical(IdList newIdList)
        {
            return ObjectIdList.Count == newIdList.ObjectIdList.Count && CompareLists(newIdList) == ObjectIdList.Count;
        }

        /// <summary>
        /// Counts the argument's entries that are present in this list, so a repeated id counts
        /// once per occurrence in the argument.
        /// </summary>
        public int CompareLists(IdList comparIdList)
        {
            int matches = 0;
            foreach (var id in comparIdList.ObjectIdList)
            {
                if (ObjectIdList.Contains(id))
                {
                    matches++;
                }                
            }
            return matches;
        }

        /// <summary>
        /// Each id gets a leading space, so {4,7} yields " 4 7".
        /// </summary>
        public override string ToString()
        {
            string objectIds = "";
            foreach (var id in ObjectIdList)
            {
                objectIds += " " + id;
            }
            return objectIds;
        }

    }
}
