/*
 * Turns a sequence of XML nodes into one DataTable whose columns are the underscore-joined paths
 * of the leaf elements below each top-level node. Flatten creates every column first and then
 * fills the rows. Nested elements share their parent's row, while a repeated non-leaf child opens
 * a new row. Once all rows exist, each new row takes the original row's values for the columns
 * outside the repeated subtree that it left empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Xml;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
	public class Flattener
	{
		/// <summary>
		/// Applied to each leaf's inner text before it is stored. It is the identity function
		/// unless ContentProcessor is set.
		/// </summary>
		private Func<string, string> _contentProcessor = DefaultContentProcessor;

		private readonly List<ClonedDataRow> _clonedDataRows = new List<ClonedDataRow>();

		private static readonly string Delimiter = "_";
		
		private static readonly Func<string, string> DefaultContentProcessor = (s => s);

		public Func<string, string> ContentProcessor
		{
			set { _contentProcessor = value; }
		}

		public DataTable Flatten(IEnumerable<XmlNode> nodes)
		{
			DataTable dt = new DataTable();
			// All columns must exist before any row is filled, because AddLeafData writes by
			// column name. The nodes are enumerated twice, so the sequence must yield the same
			// nodes both times.
			foreach (XmlNode node in nodes)
			{
				CreateColumns(dt, "", node);
			}

			foreach (XmlNode node in nodes)
			{
				DataRow row = dt.NewRow();
				BuildRowRecursive(dt, "", node, row);
			}

			// Sorting by the source row's position fills a clone target before that row is used as
			// a source, because a target is always added after its source.
			_clonedDataRows.Sort();
			foreach (ClonedDataRow clonedDataRow in _clonedDataRows)
			{
				clonedDataRow.PerformClone();
			}
			_clonedDataRows.Clear();

			return dt;
		}

		/// <summary>
		/// create our Column structure from a record of our nodes 
		/// </summary>
		/// <param name="dt">DataTable</param>
		/// <param name="parentNodeName">name of the parent node, used as the column name prefix</param>
		/// <param name="node"></param>
		private static void CreateColumns(DataTable dt, string parentNodeName, XmlNode node)
		{
			// Counts are kept per call, so numbering restarts for each element. For example, two
			// sibling leaves named a give columns a and a_2, and a third gives a_3.
			Dictionary<string, int> leaves = new Dictionary<string, int>();
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string childNodeName = GetChildName(parentNodeName, childNode.Name);

				if (IsLeaf(childNode))
				{
					AddLeafColumn(dt, childNodeName, leaves);
					AddLeaf(childNodeName, leaves);
				}
				else
				{
					CreateColumns(dt, childNodeName, childNode);
				}
			}
		}

		/// <summary>
		/// add a new "column" to our DataTable 
		/// </summary>
		/// <param name="dt">DataTable</param>
		/// <param name="childNodeName">Name of our child node</param>
		/// <param name="leaves">Dictionary of leaves</param>
		private static void AddLeafColumn(DataTable dt, string childNodeName, Dictionary<string, int> leaves)
		{
			if (dt.Columns.Contains(childNodeName))
			{
				// Only a repeat within the same parent gets a numbered column. A first occurrence
				// reuses an existing column, such as one created from an earlier top-level node.
				if (leaves.ContainsKey(childNodeName) && leaves[childNodeName] > 0)
				{
					childNodeName = GetNextChildNodeName(childNodeName, leaves[childNodeName] + 1);
					if (!dt.Columns.Contains(childNodeName))
					{
						dt.Columns.Add(childNodeName);
					}
				}
			}
			else
			{
				dt.Columns.Add(childNodeName);
			}
		}

		private List<DataRow> BuildRowRecursive(DataTable dt, string parentNodeName, XmlNode node, DataRow row)
		{
			// The row may already be in the table when a caller passes its own row down for a
			// nested child.
			if (dt.Rows.IndexOf(row) < 0)
			{
				AddRow(dt, row);
			}
			
			Dictionary<string, int> leaves = new Dictionary<string, int>();
			// Remembers the row used for each non-leaf child name, so a second sibling with that
			// name can be detected.
			Dictionary<string, DataRow> entries = new Dictionary<string, DataRow>();
			List<DataRow> createdDataRows = new List<DataRow>();
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string childNodeName = GetChildName(parentNodeName, childNode.Name);

				if (IsLeaf(childNode))
				{
					AddLeafData(dt, childNode, childNodeName, row, leaves);
					AddLeaf(childNodeName, leaves);
				}
				else if (entries.ContainsKey(childNodeName))
				{
					//we've encountered an entry twice, which means we need to properly 
					//  clone the entire entry now

					DataRow originalRow = entries[childNodeName];
					// A repeated non-leaf child, such as a second item under order, gets a blank
					// row filled from its own subtree, plus any rows that its deeper repeats
					// create.
					List<DataRow> newDataRows = new List<DataRow>();
					DataRow blankDataRow = dt.NewRow();
					newDataRows.Add(blankDataRow);
					newDataRows.AddRange(BuildRowRecursive(dt, childNodeName, childNode, blankDataRow));

					foreach (DataRow newDataRow in newDataRows)
					{
						if (dt.Rows.IndexOf(newDataRow) < 0)
						{
							AddRow(dt, newDataRow);
						}
						//add the "old" row to a list to do the clone galore after we've built all our data rows.
						//(this is because we need to check for null on whether or not we need to set these values as a result of the clone)
						_clonedDataRows.Add(new ClonedDataRow(dt, originalRow, newDataRow, childNodeName));
					}

					createdDataRows.AddRange(newDataRows);

				}
				else
				{
					// The first occurrence of a non-leaf child writes into the current row, so its
					// leaves become more columns of that row.
					List<DataRow> newDataRows = BuildRowRecursive(dt, childNodeName, childNode, row);
					foreach (DataRow newDataRow in newDataRows)
					{
						if (dt.Rows.IndexOf(newDataRow) < 0)
						{
							AddRow(dt, newDataRow);
						}
					}
					createdDataRows.AddRange(newDataRows);

					entries[childNodeName] = row;
				}
			}
			return createdDataRows;
		}

		private static void AddRow(DataTable dt, DataRow row)
		{
			dt.Rows.Add(row);
		}

		//add our leaf data to our datarow.
		private void AddLeafData(DataTable dt, XmlNode childNode, string childNodeName, DataRow row, Dictionary<string, int> leaves)
		{
			// Mirrors the numbering in AddLeafColumn, since both count leaves per call in the same
			// order. The target column must exist, or the DataRow indexer throws.
			if (dt.Columns.Contains(childNodeName) && leaves.ContainsKey(childNodeName) && leaves[childNodeName] > 0)
			{
				childNodeName = GetNextChildNodeName(childNodeName, leaves[childNodeName] + 1);
			}

			row[childNodeName] = _contentProcessor(childNode.InnerText);
		}


		private static void AddLeaf(string childNodeName, Dictionary<string, int> leaves)
		{
			if (leaves.ContainsKey(childNodeName))
			{
				leaves[childNodeName]++;
			}
			else
			{
				leaves.Add(childNodeName, 1);
			}
		}

		private static string GetChildName(string parentNodeName, string childNodeName)
		{
			if (string.IsNullOrEmpty(parentNodeName))
			{
				return childNodeName;
			}

			return parentNodeName + Delimiter + childNodeName;
		}
		
		private static bool IsLeaf(XmlNode node)
		{
			// An element holding only a single text node counts as a leaf, and so does an element
			// with no children, so both become columns.
			return !node.HasChildNodes || (node.ChildNodes.Count == 1 && node.ChildNodes[0].NodeType == XmlNodeType.Text);
		}

		private static string GetNextChildNodeName(string childNodeName, int index)
		{
			return string.Format("{0}{1}{2}", childNodeName, Delimiter, index);
		}

		[DebuggerDisplay("ClonedDataRow (child node name={_childNodeName}, cloning from row {OriginalRowNumber} to {ClonedRowNumber})")]
		public class ClonedDataRow : IComparable<ClonedDataRow>
		{
			private readonly DataTable _dt;
			private readonly DataRow _originalRow;
			private readonly DataRow _clonedRow;
			private readonly string _childNodeName;

			private int OriginalRowNumber { get { return _dt.Rows.IndexOf(_originalRow) + 1; } }
			private int ClonedRowNumber { get { return _dt.Rows.IndexOf(_clonedRow) + 1; } }

			public ClonedDataRow(DataTable dt, DataRow originalRow, DataRow clonedRow, string childNodeName)
			{
				_dt = dt;
				_originalRow = originalRow;
				_clonedRow = clonedRow;
				_childNodeName = childNodeName;
			}

			public void PerformClone()
			{
				foreach (DataColumn clonedCol in _dt.Columns)
				{
					// Skips columns under the repeated child's prefix. With child item, for
					// example, id is copied but item_sku is not.
					if (!clonedCol.ColumnName.StartsWith(_childNodeName + Delimiter))
					{
						// Only empty cells are filled, so values the new row set itself are never
						// overwritten.
						if (_clonedRow[clonedCol.ColumnName] == DBNull.Value)
						{
							_clonedRow[clonedCol.ColumnName] = _originalRow[clonedCol.ColumnName];
						}
					}
				}
			}

			public int CompareTo(ClonedDataRow other)
			{
				return this.OriginalRowNumber.CompareTo(other.OriginalRowNumber);
			}
		}
	}
}
