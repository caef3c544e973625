/*
 * Checks IdList set operations on lists built one Add at a time. Split keeps the ids that the
 * other list lacks, and gives null when none are left. IsIdentical needs the same ids in any order
 * and the same count. CompareLists counts shared ids, so {1,2,3} against {3,4,1} gives 2 for ids 1
 * and 3.
 */
using Telvonex.RadarTracker.ObjectAnalysis;
using Xunit;

namespace Telvonex.RadarTracker.Tests
{
    public class IdListTests
    {
        private static IdList Ids(params int[] ids)
        {
            var idList = new IdList();
            foreach (var id in ids)
            {
                idList.Add(id);
            }

            return idList;
        }

        [Fact]
        public void SplitLeavesTheIdsThatTheOtherListLacks()
        {
            Assert.Equal(new[] { 1, 3 }, Ids(1, 2, 3).Split(Ids(2, 4)).ObjectIdList);
            Assert.Null(Ids(1, 2).Split(Ids(2, 1)));
        }

        [Fact]
        public void IsIdenticalNeedsTheSameIdsAndTheSameCount()
        {
            Assert.True(Ids(1, 2).IsIdentical(Ids(2, 1)));
            Assert.False(Ids(1, 2).IsIdentical(Ids(1, 2, 3)));
            Assert.False(Ids(1, 2).IsIdentical(Ids(1, 3)));
            Assert.Equal(2, Ids(1, 2, 3).CompareLists(Ids(3, 4, 1)));
        }
    }
}
