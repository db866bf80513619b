/*
 * LINQ to SQL data context, opened from a connection string, whose Tags table reads and writes
 * tTagDataTbl rows.
 */
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace GALVEFEN.RDP
{
    public class tCollectedTagData : DataContext
    {
        public Table<tTagDataTbl> Tags;

        public tCollectedTagData(string connection) :
            base(connection)
        { }
    }
}
