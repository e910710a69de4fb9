// Stand-in for the PowerBuilder .NET runtime's embedded SQL (Sybase.PowerBuilder.DB). A statement's
// fragments are joined with a '?' marker where each host variable stood, and the variables are bound
// as ODBC parameters. The SQL stays as written except for SQL Anywhere's special value CURRENT DATE,
// given to the database as CURRENT_DATE, and UPDATEBLOB, run as an UPDATE with the blob bound.
using System;
using System.Data;
using System.Data.Odbc;
using System.Text;

namespace Sybase.PowerBuilder.DB
{
	public class DBOutputVarInfo
	{
		public readonly bool HasIndicator;
		public DBOutputVarInfo(bool hasIndicator) { HasIndicator = hasIndicator; }
	}

	public class DBStatement
	{
		public readonly string[] Fragments;
		public readonly IPBValue[] Inputs;
		public readonly DBOutputVarInfo[] Outputs;
		public DBStatement(string[] fragments, IPBValue[] inputs) { Fragments = fragments; Inputs = inputs; }
		public DBStatement(DBStatement statement, DBOutputVarInfo[] outputs) { Fragments = statement.Fragments; Inputs = statement.Inputs; Outputs = outputs; }

		public string Sql
		{
			get
			{
				var sb = new StringBuilder();
				for (int i = 0; i < Fragments.Length; i++)
				{
					if (i > 0) sb.Append('?');
					sb.Append(Fragments[i]);
				}
				return sb.ToString().Replace("CURRENT DATE", "CURRENT_DATE");
			}
		}
	}

	public static class PBSQL
	{
		public static void Start(IntPtr session, PBTransaction trans, bool freeDBLibraries) { trans.Connect(); }
		public static void Stop(IntPtr session, PBTransaction trans) { trans.Disconnect(); }
		public static void Commit(IntPtr session, PBTransaction trans) { trans.CommitWork(); }

		// SELECT ... INTO: one row fills the outputs (typed per types); no row leaves them as they
		// were with SQLCode 100; more than one row is an error.
		public static void Select(IntPtr session, DBStatement statement, IPBValue[] inputs, IPBValue[] outputs, PBDataType[] types, PBTransaction trans)
		{
			try
			{
				using (var cmd = Command(statement, inputs, trans))
				using (var rd = cmd.ExecuteReader())
				{
					if (!rd.Read()) { trans.SetResult(100, 0); return; }
					var row = new object[rd.FieldCount];
					rd.GetValues(row);
					if (rd.Read()) throw new InvalidOperationException("Select returned more than one row");
					for (int i = 0; i < outputs.Length && i < row.Length; i++)
					{
						PBValue v = NewValue(types != null && i < types.Length ? types[i] : (PBDataType)0, outputs[i]);
						v.SetFrom(row[i]);
						outputs[i] = v;
					}
					trans.SetResult(0, 1);
				}
			}
			catch (Exception e) { trans.SetError(e); }
		}

		public static void Update(IntPtr session, DBStatement statement, IPBValue[] inputs, PBTransaction trans) { Execute(statement, inputs, trans, statement.Sql); }
		public static void Insert(IntPtr session, DBStatement statement, IPBValue[] inputs, PBTransaction trans) { Execute(statement, inputs, trans, statement.Sql); }

		// UPDATEBLOB t SET c = :blob WHERE ...: the blob is the first host variable.
		public static void UpdateBlob(IntPtr session, DBStatement statement, IPBValue[] inputs, PBBlob blob, PBTransaction trans)
		{
			string sql = statement.Sql.TrimStart();
			if (sql.StartsWith("updateblob", StringComparison.OrdinalIgnoreCase)) sql = "update" + sql.Substring("updateblob".Length);
			var args = (IPBValue[])(inputs ?? statement.Inputs).Clone();
			args[0] = blob;
			Execute(statement, args, trans, sql);
		}

		// An UPDATE, INSERT or DELETE that touches no row gives SQLCode 100.
		static void Execute(DBStatement statement, IPBValue[] inputs, PBTransaction trans, string sql)
		{
			try
			{
				using (var cmd = Command(statement, inputs, trans, sql))
				{
					int n = cmd.ExecuteNonQuery();
					trans.SetResult(n == 0 ? 100 : 0, Math.Max(n, 0));
				}
			}
			catch (Exception e) { trans.SetError(e); }
		}

		static OdbcCommand Command(DBStatement statement, IPBValue[] inputs, PBTransaction trans, string sql = null)
		{
			var cmd = trans.CreateCommand(sql ?? statement.Sql);
			var args = inputs ?? statement.Inputs ?? new IPBValue[0];
			for (int i = 0; i < statement.Fragments.Length - 1; i++)
				cmd.Parameters.Add(Parameter(i < args.Length ? args[i] : null));
			return cmd;
		}

		static OdbcParameter Parameter(IPBValue v)
		{
			var p = new OdbcParameter();
			object o = v == null ? null : v.Value;
			if (v is PBAny) v = ((PBAny)v).Inner as IPBValue;
			if (v is PBString) { p.OdbcType = OdbcType.VarChar; p.Size = Math.Max(1, o == null ? 1 : ((string)o).Length); }
			else if (v is PBInt || v is PBUInt) p.OdbcType = OdbcType.SmallInt;
			else if (v is PBLong || v is PBULong) p.OdbcType = OdbcType.Int;
			else if (v is PBLongLong) p.OdbcType = OdbcType.BigInt;
			else if (v is PBBoolean) p.OdbcType = OdbcType.Bit;
			else if (v is PBBlob) { p.OdbcType = OdbcType.VarBinary; p.Size = Math.Max(1, o == null ? 1 : ((byte[])o).Length); }
			else if (v is PBDate) p.OdbcType = OdbcType.Date;
			else if (v is PBTime) { p.OdbcType = OdbcType.Time; if (o != null) o = ((DateTime)o).TimeOfDay; }
			else if (v is PBDateTime) p.OdbcType = OdbcType.DateTime;
			p.Value = o ?? DBNull.Value;
			return p;
		}

		// The value to fill: of the given data type, else of the type the variable already has.
		static PBValue NewValue(PBDataType type, IPBValue current)
		{
			switch (type)
			{
				case PBDataType.Int: return new PBInt();
				case PBDataType.UInt: return new PBUInt();
				case PBDataType.Long: return new PBLong();
				case PBDataType.ULong: return new PBULong();
				case PBDataType.LongLong: return new PBLongLong();
				case PBDataType.String: return new PBString();
				case PBDataType.Boolean: return new PBBoolean();
				case PBDataType.Blob: return new PBBlob();
				case PBDataType.Date: return new PBDate();
				case PBDataType.Time: return new PBTime();
				case PBDataType.DateTime: return new PBDateTime();
			}
			return current is PBValue ? PBValue.Create(current.GetType()) : new PBString();
		}
	}
}
