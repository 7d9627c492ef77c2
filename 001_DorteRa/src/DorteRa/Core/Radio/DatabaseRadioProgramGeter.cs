/*
 * Wraps each subclass's network fetch in an SQLite cache keyed by station ID and day. GetPrograms
 * and GetProgram first query the cache through ReadDatabasePrograms. On a miss, GetPrograms calls
 * the abstract GetProgramsCore, then opens a connection, runs InitDB to ensure the schema exists
 * and stores the result with WriteDatabasePrograms. Every stored row gets the day it was written
 * as its expiration date, and reads accept only rows expiring today or later, so cached data is
 * served only on the day it was stored. DeleteOldData purges expired rows, and database errors are
 * swallowed so fetched data is still returned.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Windows.Forms;

namespace DorteRa.Core.Radio
{
	/// <summary>
	/// データベースキャッシュ機能をもった実装を行います。
	/// </summary>
	public abstract class DatabaseRadioProgramGeter : IRadioProgramGeter
	{
		/// <summary>
		/// Path of the SQLite file given to each connection as its Data Source; set only by the
		/// constructors.
		/// </summary>
		public string CashFileName{get;private set;}
		/// <summary>
		/// Type.GUID returns the value of a GuidAttribute when the concrete type has one, so each
		/// plugin subclass gets its own cache file named after that GUID.
		/// </summary>
		public DatabaseRadioProgramGeter()
		{
			CashFileName = GetType().GUID.ToString()+".db";
		}

		public DatabaseRadioProgramGeter(string cashFileName)
		{
			// An empty name is rejected along with null, both as ArgumentNullException.
			if(string.IsNullOrEmpty(cashFileName))
				throw new ArgumentNullException("cashFileName");
			CashFileName = cashFileName;
		}

		/// <summary>
		/// Returns every program of station id for the day of date, from the cache when it holds
		/// rows for that day and otherwise from GetProgramsCore.
		/// </summary>
		public RadioProgram[] GetPrograms(string id,DateTime date)
		{
			RadioProgram[] programs;

			if(!string.IsNullOrEmpty(id))
			{
				// A null result means a cache miss; it also covers an empty result and a swallowed
				// DbException.
				programs = ReadDatabasePrograms(id,date,false);
				if(programs == null)
				{
					programs = this.GetProgramsCore(id,date);
                    // An empty fetch is replaced by a single placeholder whose Begin and End are
                    // both midnight of date, so the empty day is cached too and later calls read
                    // it instead of fetching again.
                    if (programs.Length == 0)
                    {
                        RadioProgram none = new RadioProgram();
                        none.Begin = none.End = date.Date;
                        none.Title = "番組情報が存在しません。";
                        programs = new RadioProgram[] { none };
                    }
                    // A failure while caching is ignored so the fetched programs are still
                    // returned.
                    try
                    {
                        using (DbConnection con = this.CreateConnection())
						{
							con.ConnectionString = $"Data Source={CashFileName}";
							con.Open();

							// InitDB must run before the write because the tables may not exist
							// yet in a new file.
							this.InitDB(con);

							this.WriteDatabasePrograms(con,id,date,programs);
						}
					}
					catch(DbException)
					{
					}
				}
			}
			else
			{
				// Without an id there is no cache key, so the fetch goes straight to
				// GetProgramsCore; both shown subclasses throw RadioProgramGeterException in that
				// case.
				programs = this.GetProgramsCore(id,date);
			}

			// Cleanup runs on the first call and then at most once per 24 hours for this instance,
			// timed by _lastDelete.
			if((DateTime.Now-_lastDelete).TotalDays > 1)
			{
				_lastDelete = DateTime.Now;
				this.DeleteOldData();
			}

			return programs;
		}
		/// <summary>
		/// Returns the program that is on air at date, or null when none is found.
		/// </summary>
		public RadioProgram GetProgram(string id,DateTime date)
		{
			RadioProgram[] programs;
			//データベースキャッシュの使用(この時間帯の番組が存在するか)
			if(!string.IsNullOrEmpty(id))
			{
				// With time set, the query matches rows where Begin <= date < End, so a hit is
				// already the program at that instant.
				programs = ReadDatabasePrograms(id,date,true);
				if(programs != null) return programs[0];
			}

			programs = GetPrograms(id,date);
			//番組の検索
			foreach(RadioProgram p in programs)
			{
				if(date >= p.Begin && date < p.End)
				{
					return p;
				}
			}
			// A program that started the evening before and runs past midnight is stored under the
			// previous day, so date 01:30 is found in the previous day's list when a program there
			// runs from 23:00 to 02:00.
			programs = GetPrograms(id,date.AddDays(-1));
			foreach(RadioProgram p in programs)
			{
				if(date >= p.Begin && date < p.End)
				{
					return p;
				}
			}
			return null;
		}
		public abstract string EditRadioStation(IWin32Window dialogOwner,string arg);

		protected abstract RadioProgram[] GetProgramsCore(string arg,DateTime date);
		protected abstract RadioProgram GetProgramCore(string arg,DateTime date);

		private DbConnection CreateConnection()
		{
			return new SQLiteConnection();
		}

		/// <summary>
		/// Starts at MinValue so the first GetPrograms call always triggers a cleanup.
		/// </summary>
		private DateTime _lastDelete = DateTime.MinValue;
		/// <summary>
		/// Removes expired cache rows in one transaction; a DbException rolls back and is
		/// swallowed, any other exception rolls back and is rethrown.
		/// </summary>
		private void DeleteOldData()
		{
            try
            {
                using (DbConnection con = this.CreateConnection())
				{
					con.ConnectionString = $"Data Source={CashFileName}";
					con.Open();

					using(DbTransaction transaction = con.BeginTransaction())
					{
						try
						{
							using(DbCommand command = con.CreateCommand())
							{
								command.Transaction = transaction;
								// Station rows with no programs are deleted first, so a station
								// left empty by the program delete below is removed on the
								// following cleanup.
								command.CommandText = @"DELETE FROM StationIDs WHERE NOT ID IN(SELECT StationID FROM Programs GROUP BY StationID)";
								command.ExecuteNonQuery();

								command.Parameters.Clear();
								// A row is expired once its ExpirationDate, the day it was
								// written, is before today.
								command.CommandText = @"DELETE FROM Programs WHERE ExpirationDate<? ";
								command.Parameters.Add(command.CreateParameter());
								command.Parameters[0].Value = System.DateTime.Now.Date;
								command.ExecuteNonQuery();
								command.Parameters.Clear();
							}
							transaction.Commit();
						}
						catch(DbException)
						{
							transaction.Rollback();
						}
						catch(Exception)
						{
							transaction.Rollback();
							throw;
						}
					}
				}
			}
			catch(DbException)
			{
			}
		}

		/// <summary>
		/// Reads cached programs for station sid; returns null when no row matches or a DbException
		/// occurs, which callers treat as a miss.
		/// </summary>
		private RadioProgram[] ReadDatabasePrograms(string sid,DateTime date,bool time)
		{
            try
            {
                using (DbConnection con = this.CreateConnection())
				{
					con.ConnectionString = $"Data Source={CashFileName}";
					con.Open();

					using(DbCommand command = con.CreateCommand())
					{
						// Day mode matches programs whose Begin falls in [date.Date, next
						// midnight); for date at 10:30 that is from 00:00 of that day up to but
						// not including 00:00 of the next.
						if(!time)
						{
							command.CommandText = @"SELECT Title,Personality,Comment,URL,Begin,End FROM Programs 
                                                WHERE (Begin>=? AND Begin<?)
                                                        AND(StationID=(SELECT ID FROM StationIDs WHERE StationID=?)
                                                        AND ExpirationDate>=?)";
						}
						else
						{
							command.CommandText = @"SELECT Title,Personality,Comment,URL,Begin,End FROM Programs 
                                                WHERE (Begin<=? AND End>?)
                                                        AND(StationID=(SELECT ID FROM StationIDs WHERE StationID=?)
                                                        AND ExpirationDate>=?)";
						}

						// The ? placeholders are positional, so parameters are bound in the order
						// they are added: two time bounds, station text ID, today.
						command.Parameters.Add(command.CreateParameter());
						command.Parameters.Add(command.CreateParameter());
						command.Parameters.Add(command.CreateParameter());
						command.Parameters.Add(command.CreateParameter());
						if(!time)
						{
							command.Parameters[0].Value = date.Date;
							command.Parameters[1].Value = date.AddDays(1).Date;
						}
						else
						{
							command.Parameters[0].Value = date;
							command.Parameters[1].Value = date;
						}
						command.Parameters[2].Value = sid;
						// Only rows written today pass ExpirationDate >= today.
						command.Parameters[3].Value = DateTime.Now.Date;

						using(DbDataReader reader = command.ExecuteReader())
						{
							List<RadioProgram> programs = new List<RadioProgram>();

							while(reader.Read())
							{
								RadioProgram program = new RadioProgram();
								program.Title = reader[0] as string;
								program.Personality = reader[1] as string;
								program.Comment = reader[2] as string;
								program.URL = reader[3] as string;
								// Begin and End are read back as DateTime casts; the columns were
								// created as DATE and filled from DateTime values.
								program.Begin = (DateTime)reader[4];
								program.End = (DateTime)reader[5];
								programs.Add(program);
							}
							if(programs.Count == 0) return null;
							return programs.ToArray();
						}
					}
				}
			}
			catch(DbException)
			{
			}
			return null;
		}

		/// <summary>
		/// Stores programs for station sid and the day of date inside one transaction on the
		/// caller's open connection.
		/// </summary>
		private void WriteDatabasePrograms(DbConnection con,string sid, DateTime date,RadioProgram[] programs)
		{
			using(DbTransaction transaction = con.BeginTransaction())
			{
				try
				{
					using(DbCommand command = con.CreateCommand())
					{
						command.Transaction = transaction;
						command.CommandText = @"SELECT ID FROM StationIDs WHERE StationID=?";
						command.Parameters.Add(command.CreateParameter());
						command.Parameters[0].Value = sid;

						// ExecuteScalar returns null when the station has no row yet; the new
						// surrogate ID is then inserted and selected again.
						object ID = command.ExecuteScalar();
						command.Parameters.Clear();
						if(ID == null)
						{
							command.CommandText = @"INSERT INTO StationIDs(StationID) VALUES (?)";
							command.Parameters.Add(command.CreateParameter());
							command.Parameters[0].Value = sid;
							command.ExecuteNonQuery();
							command.Parameters.Clear();

							command.CommandText = @"SELECT ID FROM StationIDs WHERE StationID=?";
							command.Parameters.Add(command.CreateParameter());
							command.Parameters[0].Value = sid;
							ID = command.ExecuteScalar();
							command.Parameters.Clear();
						}

						// Counts valid rows already stored for this station and day, using the
						// same bounds as the day-mode read.
						command.CommandText = @"SELECT Count(*) FROM Programs 
                                                WHERE (Begin>=? AND Begin<?)
                                                        AND(StationID=(SELECT ID FROM StationIDs WHERE StationID=?)
                                                        AND ExpirationDate>=?)";
						command.Parameters.Add(command.CreateParameter());
						command.Parameters.Add(command.CreateParameter());
						command.Parameters.Add(command.CreateParameter());
						command.Parameters.Add(command.CreateParameter());
						command.Parameters[0].Value = date.Date;
						command.Parameters[1].Value = date.AddDays(1).Date;
						command.Parameters[2].Value = sid;
						command.Parameters[3].Value = DateTime.Now.Date;
						long count = long.Parse(command.ExecuteScalar().ToString());
						command.Parameters.Clear();
						// Programs are inserted only when none are stored yet, so a repeated write
						// for the same day adds no duplicates.
						if(count == 0)
						{
							command.Parameters.Add(command.CreateParameter());
							command.Parameters.Add(command.CreateParameter());
							command.Parameters.Add(command.CreateParameter());
							command.Parameters.Add(command.CreateParameter());
							command.Parameters.Add(command.CreateParameter());
							command.Parameters.Add(command.CreateParameter());
							command.Parameters.Add(command.CreateParameter());
							// Eight parameters are created once and their values replaced for each
							// program in the loop.
							command.Parameters.Add(command.CreateParameter());

							foreach(RadioProgram p in programs)
							{
								command.CommandText = "INSERT INTO Programs(Title,Personality,Comment,URL,Begin,End,ExpirationDate,StationID)VALUES (?,?,?,?,?,?,?,?)";
								command.Parameters[0].Value = p.Title;
								command.Parameters[1].Value = p.Personality;
								command.Parameters[2].Value = p.Comment;
								command.Parameters[3].Value = p.URL;
								command.Parameters[4].Value = p.Begin;
								command.Parameters[5].Value = p.End;
								// The expiration date is the day of writing, not the program's
								// day, so a future day's schedule fetched today expires with
								// today's data.
								command.Parameters[6].Value = System.DateTime.Now.Date;
								// StationID stores the integer surrogate key from StationIDs, not
								// the station text.
								command.Parameters[7].Value = ID;
								command.ExecuteNonQuery();
							}
						}
					}

					transaction.Commit();
				}
				catch(DbException)
				{
					// Any database error discards the whole batch, leaving the day uncached so a
					// later call fetches again.
					transaction.Rollback();
				}
				catch(Exception)
				{
					transaction.Rollback();
					throw;
				}
			}
		}
		/// <summary>
		/// Creates the StationIDs and Programs tables and the Standard view. When they already
		/// exist, CREATE TABLE throws a DbException that is caught and rolled back, so calling this
		/// before every write leaves an existing cache as it is.
		/// </summary>
		private void InitDB(DbConnection con)
		{
			using(DbTransaction transaction = con.BeginTransaction())
			{
				try
				{
					using(DbCommand command = con.CreateCommand())
					{
						command.Transaction = transaction;
					
						command.CommandText = @"CREATE TABLE StationIDs(
                                                            ID INTEGER PRIMARY KEY, 
                                                            StationID TEXT INT NOT NULL UNIQUE
                                                            )";
						command.ExecuteNonQuery();

						command.CommandText = @"CREATE TABLE Programs(
                                                            ID INTEGER PRIMARY KEY, 
                                                            Title TEXT,
                                                            Personality TEXT,
                                                            Comment TEXT,
                                                            URL TEXT,

                                                            Begin DATE NOT NULL,
                                                            End DATE NOT NULL,
                                                            ExpirationDate DATE NOT NULL,

                                                            StationID INT NOT NULL,

                                                            FOREIGN KEY(StationID) REFERENCES StationIDs(ID)
                                                            )";
						command.ExecuteNonQuery();

						// The Standard view joins each program to its station text ID, ordered by
						// station and start time; it is only created here.
						command.CommandText = @"CREATE VIEW Standard AS
                                            SELECT StationIDs.StationID, Programs.Title, Programs.Begin, Programs.End,Programs.Personality, Programs.Comment, Programs.URL
                                            FROM  Programs,StationIDs
                                            WHERE Programs.StationID=StationIDs.ID
                                            ORDER BY StationIDs.StationID ASC,Programs.Begin ASC";
						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				catch(DbException)
				{
					transaction.Rollback();
				}
				catch(Exception)
				{
					transaction.Rollback();
					throw;
				}
			}
		}
	}
}
