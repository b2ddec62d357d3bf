/*
 * Bundles a query's column list, its rows and a flag for skipped rows.
 */
using System.Collections;
using System.Collections.Generic;

namespace XMLA.Core.ResponseModel {
    public class ResultData
    {
        public List<Column> Columns { get; set; }

        public IEnumerable<Row> Rows { get; set; }
        public bool RowsSkipped { get; set; }
    }
  
}
