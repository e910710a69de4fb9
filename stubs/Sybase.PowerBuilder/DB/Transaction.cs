// Stand-in for the PowerBuilder .NET runtime: the transaction object (SQLCA). DBMS "odbc" connects
// with System.Data.Odbc using the DBParm's connect string (a PowerBuilder ConnectString='...' is
// unwrapped). SQLCode is 0 on success, 100 when no row was found, -1 on an error, with the
// driver's message in SQLErrText.
using System;
using System.Data;
using System.Data.Odbc;

namespace Sybase.PowerBuilder
{
	public class PBTransaction
	{
		public PBString DBMS = new PBString("");
		public PBString DBParm = new PBString("");
		public PBString Database = new PBString("");
		public PBString ServerName = new PBString("");
		public PBString LogID = new PBString("");
		public PBString LogPass = new PBString("");
		public PBString Lock = new PBString("");
		public PBBoolean AutoCommit = new PBBoolean(false);
		public PBLong SQLCode = new PBLong(0);
		public PBLong SQLNRows = new PBLong(0);
		public PBLong SQLDBCode = new PBLong(0);
		public PBString SQLErrText = new PBString("");
		public PBString SQLReturnData = new PBString("");

		public OdbcConnection Connection { get; private set; }
		public OdbcTransaction DbTransaction { get; private set; }
		public bool IsConnected { get { return Connection != null; } }

		public void SetResult(long code, long rows)
		{
			SQLCode = new PBLong(code); SQLNRows = new PBLong(rows); SQLDBCode = new PBLong(0); SQLErrText = new PBString("");
		}
		public void SetError(Exception e)
		{
			var oe = e as OdbcException;
			SQLCode = new PBLong(-1);
			SQLNRows = new PBLong(0);
			SQLDBCode = new PBLong(oe != null && oe.Errors.Count > 0 ? oe.Errors[0].NativeError : -1);
			SQLErrText = new PBString(e.Message);
		}

		// A command on this connection, inside the open transaction when AutoCommit is off.
		public OdbcCommand CreateCommand(string sql)
		{
			if (Connection == null) throw new InvalidOperationException("Transaction not connected");
			var cmd = Connection.CreateCommand();
			cmd.CommandText = sql;
			cmd.Transaction = DbTransaction;
			return cmd;
		}

		internal static string ConnectString(string dbparm)
		{
			int i = dbparm.IndexOf("connectstring", StringComparison.OrdinalIgnoreCase);
			if (i < 0) return dbparm;
			int q1 = dbparm.IndexOf('\'', i), q2 = q1 < 0 ? -1 : dbparm.IndexOf('\'', q1 + 1);
			return q2 < 0 ? dbparm : dbparm.Substring(q1 + 1, q2 - q1 - 1);
		}

		internal void Connect()
		{
			try
			{
				if (Connection != null) throw new InvalidOperationException("Transaction already connected");
				// Every DBMS value other than odbc fails here with SQLCode -1, while PowerBuilder
				// also has native database interfaces chosen by other DBMS values.
				if (!string.Equals(((string)DBMS ?? "").Trim(), "odbc", StringComparison.OrdinalIgnoreCase))
					throw new InvalidOperationException("DBMS " + (string)DBMS + " is not supported in your current installation");
				var c = new OdbcConnection(ConnectString((string)DBParm ?? ""));
				c.Open();
				Connection = c;
				if (!(bool)AutoCommit) DbTransaction = c.BeginTransaction();
				SetResult(0, 0);
			}
			catch (Exception e) { SetError(e); }
		}

		// DISCONNECT commits what is pending, then closes.
		internal void Disconnect()
		{
			if (Connection == null) { SetError(new InvalidOperationException("Transaction not connected")); return; }
			try
			{
				if (DbTransaction != null) DbTransaction.Commit();
				SetResult(0, 0);
			}
			catch (Exception e) { SetError(e); }
			DbTransaction = null;
			Connection.Close();
			Connection = null;
		}

		internal void CommitWork()
		{
			try
			{
				if (Connection == null) throw new InvalidOperationException("Transaction not connected");
				if (DbTransaction != null)
				{
					DbTransaction.Commit();
					DbTransaction = Connection.BeginTransaction();
				}
				SetResult(0, 0);
			}
			catch (Exception e) { SetError(e); }
		}
	}
}
