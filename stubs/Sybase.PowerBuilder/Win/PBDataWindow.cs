// Stand-in for the DataWindow control of the PowerBuilder .NET runtime (Sybase.PowerBuilder.Win.PBDataWindow,
// Sybase.PowerBuilder.PBDWObject): its DataObject is read from the DataWindow source file <name>.srd shipped
// with the program (dw/ beside the executable): the columns (name, type, key, update), the retrieve SQL with
// its arguments and the update table. Rows live in a DataTable shown in a grid; Retrieve and Update go to the
// transaction's ODBC connection with the values bound as parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Sybase.PowerBuilder
{
	// dw.Object: the columns of the DataWindow, read and written as Object[column, buffer, rows].
	public class PBExtObject
	{
		internal readonly Sybase.PowerBuilder.Win.PBDataWindow dw;

		internal PBExtObject(Sybase.PowerBuilder.Win.PBDataWindow dw) { this.dw = dw; }

		// Reads the data of the column in the row as it now stands in the buffer (1 = primary).
		public PBAny this[PBString column, PBUInt buffer, PBUnboundedLongArray rows, PBBoolean data]
		{
			get { return dw.GetItem((string)column, FirstRow(rows)); }
		}

		public PBAny this[PBString column, PBUInt buffer, PBLong row, PBBoolean data]
		{
			get { return dw.GetItem((string)column, (int)row); }
		}

		public PBAny this[PBString column, PBUInt buffer, PBUnboundedLongArray rows]
		{
			get { return dw.GetItem((string)column, FirstRow(rows)); }
			set { dw.SetItem((string)column, FirstRow(rows), value); }
		}

		static int FirstRow(PBUnboundedLongArray rows)
		{
			return (int)(PBLong)rows[1];
		}
	}

	public class PBDWObject : PBExtObject
	{
		internal PBDWObject(Sybase.PowerBuilder.Win.PBDataWindow dw) : base(dw) { }
	}
}

namespace Sybase.PowerBuilder.Win
{
	public class PBDataWindow : PBDragObject
	{
		PBString dataObject = new PBString("");
		DataTable data = new DataTable();
		DataWindowSource source;
		PBTransaction transaction;

		public PBDataWindow() : base(new DataGridView { AllowUserToAddRows = false, RowHeadersVisible = false }) { }

		DataGridView Grid { get { return (DataGridView)WinControl; } }

		public PBString Title { get; set; }
		public PBBoolean Border { get; set; }
		public PBBoolean LiveScroll { get; set; }
		public PBDWObject Object { get { return new PBDWObject(this); } }

		public PBString DataObject
		{
			get { return dataObject; }
			set
			{
				dataObject = value;
				source = DataWindowSource.Load((string)value);
				data = source.NewTable();
				Grid.DataSource = data;
			}
		}

		// Row 0 appends; gives the new row's number.
		public PBLong InsertRow(PBLong row)
		{
			DataRow r = data.NewRow();
			int at = (int)row;
			if (at <= 0 || at > data.Rows.Count) at = data.Rows.Count + 1;
			data.Rows.InsertAt(r, at - 1);
			return new PBLong(at);
		}

		// Puts what is being typed in the grid into the buffer.
		public PBInt AcceptText()
		{
			Grid.EndEdit();
			if (Grid.BindingContext != null && Grid.DataSource != null) Grid.BindingContext[data].EndCurrentEdit();
			return new PBInt(1);
		}

		public PBLong RowCount() { return new PBLong(data.Rows.Count); }

		public PBInt SetTransObject(PBTransaction trans)
		{
			transaction = trans;
			return new PBInt(1);
		}

		// Runs the retrieve SQL with the arguments bound in order; gives the row count, -1 on error.
		public PBLong Retrieve(PBAny arg, params PBAny[] more)
		{
			List<PBAny> args = new List<PBAny> { arg };
			args.AddRange(more);
			try
			{
				using (OdbcCommand cmd = transaction.CreateCommand(""))
				{
					cmd.CommandText = Regex.Replace(source.Retrieve, @":(\w+)", m =>
					{
						int i = source.Arguments.IndexOf(m.Groups[1].Value);
						if (i < 0) return m.Value;
						cmd.Parameters.AddWithValue("p" + cmd.Parameters.Count, ToDb(args[i]) ?? DBNull.Value);
						return "?";
					});
					data.Clear();
					using (OdbcDataReader reader = cmd.ExecuteReader())
						while (reader.Read())
						{
							DataRow r = data.NewRow();
							for (int c = 0; c < source.Columns.Count; c++) r[c] = reader.IsDBNull(c) ? DBNull.Value : Convert.ChangeType(reader.GetValue(c), data.Columns[c].DataType);
							data.Rows.Add(r);
						}
					data.AcceptChanges();
					return new PBLong(data.Rows.Count);
				}
			}
			catch (Exception e) when (e is OdbcException || e is InvalidOperationException)
			{
				Console.Error.WriteLine("Retrieve " + (string)dataObject + ": " + e.Message);
				return new PBLong(-1);
			}
		}

		// Writes the changed columns of the changed rows to the update table, keyed by the key
		// columns' values as retrieved; 1 when done, -1 on error.
		public PBInt Update()
		{
			try
			{
				foreach (DataRow r in data.Rows)
				{
					if (r.RowState != DataRowState.Modified) continue;
					using (OdbcCommand cmd = transaction.CreateCommand(""))
					{
						StringBuilder set = new StringBuilder(), where = new StringBuilder();
						foreach (DataWindowSource.Column c in source.Columns)
							if (c.Update && !Equals(r[c.Name, DataRowVersion.Original], r[c.Name]))
							{
								set.Append(set.Length == 0 ? "" : ", ").Append(c.DbColumn).Append(" = ?");
								cmd.Parameters.AddWithValue("p" + cmd.Parameters.Count, r[c.Name]);
							}
						if (set.Length == 0) continue;
						foreach (DataWindowSource.Column c in source.Columns)
							if (c.Key)
							{
								where.Append(where.Length == 0 ? "" : " AND ").Append(c.DbColumn).Append(" = ?");
								cmd.Parameters.AddWithValue("p" + cmd.Parameters.Count, r[c.Name, DataRowVersion.Original]);
							}
						cmd.CommandText = "UPDATE " + source.UpdateTable + " SET " + set + " WHERE " + where;
						cmd.ExecuteNonQuery();
					}
				}
				data.AcceptChanges();
				return new PBInt(1);
			}
			catch (Exception e) when (e is OdbcException || e is InvalidOperationException)
			{
				Console.Error.WriteLine("Update " + (string)dataObject + ": " + e.Message);
				return new PBInt(-1);
			}
		}

		internal PBAny GetItem(string column, int row)
		{
			object v = data.Rows[row - 1][Column(column)];
			DataWindowSource.Column c = source.Columns[data.Columns.IndexOf(column)];
			return new PBAny(ToPB(v, c.Type));
		}

		internal void SetItem(string column, int row, PBAny value)
		{
			data.Rows[row - 1][Column(column)] = ToDb(value) ?? DBNull.Value;
		}

		string Column(string column)
		{
			if (!data.Columns.Contains(column)) throw new ArgumentException("no column " + column + " in " + (string)dataObject);
			return column;
		}

		static IPBValue ToPB(object v, string type)
		{
			bool isNull = v == null || v is DBNull;
			PBValue r;
			switch (type)
			{
				case "date": r = isNull ? PBDate.DefaultValue : new PBDate((DateTime)v); break;
				case "datetime": r = isNull ? PBDateTime.DefaultValue : new PBDateTime((DateTime)v); break;
				case "long": r = isNull ? PBLong.DefaultValue : new PBLong(Convert.ToInt32(v)); break;
				default: r = isNull ? PBString.DefaultValue : new PBString((string)v); break;
			}
			if (isNull) r.SetNull();
			return r;
		}

		static object ToDb(PBAny any)
		{
			// PBAny.Value gives the held value unwrapped, null for a null value
			return any == null ? null : any.Value;
		}
	}

	// A DataWindow source file: its table section.
	class DataWindowSource
	{
		internal class Column
		{
			internal string Name, Type, DbColumn;
			internal bool Key, Update;
		}

		internal readonly List<Column> Columns = new List<Column>();
		internal readonly List<string> Arguments = new List<string>();
		internal string Retrieve, UpdateTable;

		internal static DataWindowSource Load(string name)
		{
			string file = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dw"), name + ".srd");
			string text = File.ReadAllText(file);
			DataWindowSource s = new DataWindowSource();
			foreach (Match m in Regex.Matches(text, @"column=\(type=(?<type>[a-z]+)(\([0-9,]+\))?(?<rest>[^)]*)\)"))
			{
				string rest = m.Groups["rest"].Value;
				s.Columns.Add(new Column
				{
					Name = Regex.Match(rest, @"\bname=(\w+)").Groups[1].Value,
					Type = m.Groups["type"].Value,
					DbColumn = Regex.Match(rest, "dbname=\"(?:[^\".]*\\.)?([^\"]*)\"").Groups[1].Value,
					Key = rest.Contains("key=yes"),
					Update = rest.Contains(" update=yes")
				});
			}
			s.Retrieve = Regex.Match(text, "retrieve=\"((?:~\"|[^\"])*)\"").Groups[1].Value.Replace("~\"", "\"");
			s.UpdateTable = Regex.Match(text, "update=\"([^\"]*)\"").Groups[1].Value;
			foreach (Match m in Regex.Matches(text, "\\(\"(\\w+)\",\\s*\\w+\\)")) s.Arguments.Add(m.Groups[1].Value);
			return s;
		}

		internal DataTable NewTable()
		{
			DataTable t = new DataTable();
			foreach (Column c in Columns)
				t.Columns.Add(c.Name, c.Type == "date" || c.Type == "datetime" ? typeof(DateTime) : c.Type == "long" ? typeof(long) : typeof(string));
			return t;
		}
	}
}
