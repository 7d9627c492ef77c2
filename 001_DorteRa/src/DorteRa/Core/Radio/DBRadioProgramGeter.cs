/*
 * Caches radio programme lists from a wrapped IRadioProgramGeter in a local SQLite file, one file
 * per concrete subclass. GetPrograms reads unexpired rows for a station's day. On a miss it asks
 * the wrapped getter, stores the result through InitDB and WriteDatabasePrograms, and returns it.
 * GetProgram looks up a single point in time in the cache and otherwise scans the day lists. A day
 * with no programmes is stored as one placeholder record, which is stripped before returning.
 * About once a day per instance a thread-pool job purges expired rows and unreferenced stations,
 * and database errors are swallowed so the class falls back to direct fetching.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Data.Common;
using System.Data.SQLite;

namespace DorteRa.Core.Radio
{
	//SQLite使うやつ
	public abstract class DBRadioProgramGeter : IRadioProgramGeter
	{
		/// <summary>
		/// Time of the last queued purge; MinValue makes the first GetPrograms call queue one.
		/// </summary>
		DateTime _lastDelete = DateTime.MinValue;
		/// <summary>
		/// Minimum remaining lifetime a fetched programme needs before WriteDatabasePrograms stores
		/// it.
		/// </summary>
		TimeSpan _cashingSpan = new TimeSpan(0, 10, 0);
		/// <summary>
		/// Lifetime given to the placeholder record made when the wrapped getter returns nothing
		/// for a day.
		/// </summary>
		TimeSpan _defaultCashingSpan = new TimeSpan(0, 10, 0);
		IRadioProgramGeter _geter;
		/// <summary>
		/// Set only by the constructors and used as-is as the SQLite Data Source.
		/// </summary>
		public string CashFileName
		{
			get;
			private set;
		}

		//キャッシュ保持時間
		public TimeSpan CashingSpan
		{
			get
			{
				return _cashingSpan;
			}
			set
			{
				// Negative spans are rejected; zero is accepted.
				if (value.TotalMilliseconds < 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}
				_cashingSpan = value;
			}
		}

		//情報なし時の保持時間
		public TimeSpan DefaultCashingSpan
		{
			get
			{
				return _defaultCashingSpan;
			}
			set
			{
				if (value.TotalMilliseconds < 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}
				_defaultCashingSpan = value;
			}
		}

		//読みだしたor読みだせなかったかに関わらず
		//ファイルに情報が無ければ
		//geter.GetPrograms(id)を呼んで取ってくる
		//機能は基本的にgetterに丸投げ
		//独自に判定するのはキャッシュ
		public DBRadioProgramGeter(IRadioProgramGeter geter)
		{
			// Only the wrapped getter is required.
			if (geter == null)
			{
				throw new ArgumentNullException("geter");
			}
			this._geter = geter;
			// GetType() returns the runtime subclass, so each subclass's GUID names its own cache
			// file, in the form "<guid>.db".
			this.CashFileName = GetType().GUID.ToString() + ".db";
		}

		public DBRadioProgramGeter(IRadioProgramGeter geter, string cashFileName)
			: this(geter)
		{
			// Runs after the other constructor, so the getter null check has already been done and
			// the default file name is replaced here.
			if (string.IsNullOrEmpty(cashFileName))
			{
				throw new ArgumentNullException("cashFileName");
			}

			// 与えられた名前を頭に付け、包んでいる取得子の Guid のファイルと分ける。例 "Mufi_dd374813-….db"
			this.CashFileName = cashFileName + GetType().GUID.ToString() + ".db";
		}

		public RadioProgram[] GetPrograms(string id, DateTime date)
		{
			// A null or empty station id becomes "", which is then used both as a query parameter
			// and as the key stored in StationIDs.
			if (string.IsNullOrEmpty(id))
			{
				id = "";
			}

			RadioProgram[] cog;
			//キャッシュから取り出せるならとり出す
			cog = ReadDatabasePrograms(id, date, false);
			if (cog.Length == 0)
			{
				// A cache miss covers both nothing stored and a failed read; either way the
				// wrapped getter is asked.
				cog = _geter.GetPrograms(id, date);
				if (cog.Length == 0)
				{
					RadioProgram p = new RadioProgram();
					// Begin equal to End at the day's midnight, together with the title "empty",
					// marks the placeholder.
					p.Begin = p.End = date.Date;
					p.Title = "empty";
					p.ExpirationDate = DateTime.Now.Add(DefaultCashingSpan);
					// Seconds and milliseconds are cut off, e.g. 14:07:42.318 plus 10 minutes
					// gives 14:17:00.000.
					p.ExpirationDate -= TimeSpan.FromSeconds(p.ExpirationDate.Second);
					p.ExpirationDate -= TimeSpan.FromMilliseconds(p.ExpirationDate.Millisecond);

					cog = new RadioProgram[] { p };
				}

				// Write failures are ignored; the fetched list is still returned to the caller.
				try
				{
					// A fresh connection is opened for each write. InitDB runs every time: once
					// the tables exist its CREATE TABLE raises a DbException, which InitDB rolls
					// back and swallows, so only the first run creates the schema.
					using (DbConnection con = CreateConnection())
					{
						con.ConnectionString = string.Format("Data Source={0}", CashFileName);
						con.Open();
						InitDB(con);
						WriteDatabasePrograms(con, id, date, cog);
					}
				}
				catch (DbException)
				{
				}
			}
			// Applies to cached and freshly fetched lists alike: the placeholder becomes an empty
			// array, so callers never see it. A single real zero-length programme titled "empty"
			// is dropped the same way.
			if (cog.Length == 1 && cog[0].Title == "empty" && cog[0].Begin == cog[0].End)
			{
				cog = new RadioProgram[0];
			}
			// The timestamp is set before queuing, so a purge is queued at most once per day per
			// instance, even if it fails. The job runs on the thread pool and any exception from
			// it is discarded.
			if ((DateTime.Now - _lastDelete).TotalDays > 1)
			{
				_lastDelete = DateTime.Now;
				ThreadPool.QueueUserWorkItem((state) =>
					{
						try
						{
							DeleteOldData();
						}
						catch
						{ }
					});
			}
			return cog;
		}

		public RadioProgram GetProgram(string id, DateTime date)
		{
			if (string.IsNullOrEmpty(id))
			{
				id = "";
			}

			RadioProgram[] cog;
			//キャッシュ読みだす
			cog = ReadDatabasePrograms(id, date, true);
			if (cog.Length > 0)
			{
				return cog[0];
			}

			//今日の
			cog = GetPrograms(id, date);
			foreach (RadioProgram p in cog)
			{
				if (date >= p.Begin && date < p.End)
				{
					return p;
				}
			}
			//昨日の
			cog = GetPrograms(id, date.AddDays(-1));
			foreach (RadioProgram p in cog)
			{
				if (date >= p.Begin && date < p.End)
				{
					return p;
				}
			}
			// null when neither day has a programme covering date.
			return null;
		}

		public string EditRadioStation(System.Windows.Forms.IWin32Window dialogOwner, string arg)
		{
			// Station editing is passed straight to the wrapped getter.
			return _geter.EditRadioStation(dialogOwner, arg);
		}

		DbConnection CreateConnection()
		{
			// The only place the SQLite provider is named; everything else works through the
			// DbConnection abstractions.
			return new SQLiteConnection();
		}

		private void DeleteOldData()
		{
			try
			{
				using (DbConnection con = CreateConnection())
				{
					con.ConnectionString = string.Format("Data Source={0}", CashFileName);
					con.Open();

					//クエリの生成
					using (DbTransaction tran = con.BeginTransaction())
					{
						try
						{
							using (DbCommand com = con.CreateCommand())
							{
								com.Transaction = tran;

								//使わなくなってしまった局データを抹消し
								//整合性を保つ
								com.CommandText = "DELETE FROM StationIDs WHERE NOT ID IN(SELECT StationID FROM Programs GROUP BY StationID)";
								com.ExecuteNonQuery();
								com.Parameters.Clear();

								//期限の過ぎた情報の削除
								com.CommandText =
									"DELETE FROM Programs WHERE ExpirationDate<=? ";

								// Rows expiring at or before now are removed. The read queries
								// require ExpirationDate strictly after now, so both agree on what
								// counts as expired.
								com.Parameters.Add(com.CreateParameter());
								com.Parameters[0].Value = DateTime.Now;
								com.ExecuteNonQuery();

								com.Parameters.Clear();

							}
							tran.Commit();
						}
						catch (DbException)
						{
							// A DbException rolls back and is swallowed; any other exception rolls
							// back and propagates.
							tran.Rollback();
						}
						catch (Exception)
						{
							tran.Rollback();
							throw;
						}
					}
				}
			}
			catch (DbException)
			{
			}
		}

		//キャッシュを読み込み、読み込めたものを返す
		private RadioProgram[] ReadDatabasePrograms(string sid, DateTime date, bool time)
		{
			try
			{
				using (DbConnection con = CreateConnection())
				{
					con.ConnectionString = string.Format("Data Source={0}", CashFileName);
					con.Open();

					//クエリの生成
					using (DbCommand com = con.CreateCommand())
					{
						if (!time)
						{
							com.CommandText =
								@"SELECT Title,Personality,Comment,URL,Begin,End,ExpirationDate  FROM Programs 
                                                WHERE (Begin>=? AND Begin<?)
                                                        AND(StationID=(SELECT ID FROM StationIDs WHERE StationID=?)
                                                        AND ExpirationDate>?)";
						}
						else
						{
							com.CommandText =
								@"SELECT Title,Personality,Comment,URL,Begin,End,ExpirationDate FROM Programs 
                                                WHERE (Begin<=? AND End>?)
                                                        AND(StationID=(SELECT ID FROM StationIDs WHERE StationID=?)
                                                        AND ExpirationDate>?)";
						}

						com.Parameters.Add(com.CreateParameter());
						com.Parameters.Add(com.CreateParameter());
						com.Parameters.Add(com.CreateParameter());
						com.Parameters.Add(com.CreateParameter());

						if (!time)
						{
							// Day range is [midnight of date, next midnight); e.g. date at 15:30
							// gives that day's 00:00 and the following day's 00:00.
							com.Parameters[0].Value = date.Date;
							com.Parameters[1].Value = date.AddDays(1).Date;
						}
						else
						{
							// The point query uses date twice: Begin <= date and End > date.
							com.Parameters[0].Value = date;
							com.Parameters[1].Value = date;
						}
						// The subquery maps the textual id to its numeric StationIDs key; an
						// unknown id yields no rows.
						com.Parameters[2].Value = sid;
						com.Parameters[3].Value = DateTime.Now;

						using (DbDataReader dr = com.ExecuteReader())
						{
							List<RadioProgram> list = new List<RadioProgram>();
							while (dr.Read())
							{
								RadioProgram p = new RadioProgram();
								// Text columns may be NULL, so 'as string' gives null rather than
								// throwing; the date columns are NOT NULL in the schema and are
								// cast directly.
								p.Title = dr[0] as string;
								p.Personality = dr[1] as string;
								p.Comment = dr[2] as string;
								p.URL = dr[3] as string;
								p.Begin = (DateTime)dr[4];
								p.End = (DateTime)dr[5];
								p.ExpirationDate = (DateTime)dr[6];

								list.Add(p);
							}

							return list.ToArray();
						}
					}
				}
			}
			catch (DbException)
			{
			}
			// Reached on any DbException, for example before the tables exist, so callers treat it
			// as a cache miss.
			return new RadioProgram[0];
		}

		//p(情報)の配列をキャッシュに書き出す。
		private void WriteDatabasePrograms(DbConnection con, string sid, DateTime date, RadioProgram[] programs)
		{
			// The station lookup or insert, the existence check and the programme inserts share
			// one transaction, so a DbException rolls all of them back and nothing partial is
			// stored.
			using (DbTransaction tran = con.BeginTransaction())
			{
				try
				{
					using (DbCommand com = con.CreateCommand())
					{
						com.Transaction = tran;

						//sidがすでに対応されているか
						com.CommandText = "SELECT ID FROM StationIDs WHERE StationID=?";
						com.Parameters.Add(com.CreateParameter());
						com.Parameters[0].Value = sid;
						// ExecuteScalar gives null when the station has no row yet; the station is
						// then inserted and read back to obtain its generated ID.
						object sidobj = com.ExecuteScalar();
						com.Parameters.Clear();
						//無ければ作って取得
						if (sidobj == null)
						{
							com.CommandText = "INSERT INTO StationIDs(StationID) VALUES (?)";
							com.Parameters.Add(com.CreateParameter());
							com.Parameters[0].Value = sid;
							com.ExecuteNonQuery();
							com.Parameters.Clear();

							com.CommandText = "SELECT ID FROM StationIDs WHERE StationID=?";
							com.Parameters.Add(com.CreateParameter());
							com.Parameters[0].Value = sid;
							sidobj = com.ExecuteScalar();
							com.Parameters.Clear();
						}

						// データが存在するか確かめる
						com.CommandText =
							@"SELECT Count(*) FROM Programs 
                                                WHERE (Begin>=? AND Begin<?)
                                                        AND(StationID=(SELECT ID FROM StationIDs WHERE StationID=?)
                                                        AND ExpirationDate>?)";
						// Repeats the day query as a count. If any unexpired row already exists
						// for the day, nothing is inserted, so a second writer for the same day
						// adds no duplicates.
						com.Parameters.Add(com.CreateParameter());
						com.Parameters.Add(com.CreateParameter());
						com.Parameters.Add(com.CreateParameter());
						com.Parameters.Add(com.CreateParameter());

						com.Parameters[0].Value = date.Date;
						com.Parameters[1].Value = date.AddDays(1).Date;
						com.Parameters[2].Value = sid;
						com.Parameters[3].Value = DateTime.Now;

						// Count(*) comes back as a boxed integer; ToString plus Parse turns it
						// into long whatever its boxed type.
						long count = long.Parse(com.ExecuteScalar().ToString());
						com.Parameters.Clear();

						// なければ作る
						if (count == 0)
						{
							// The eight parameters are created once, and their values are
							// overwritten for each inserted programme.
							com.Parameters.Add(com.CreateParameter());
							com.Parameters.Add(com.CreateParameter());
							com.Parameters.Add(com.CreateParameter());
							com.Parameters.Add(com.CreateParameter());
							com.Parameters.Add(com.CreateParameter());
							com.Parameters.Add(com.CreateParameter());
							com.Parameters.Add(com.CreateParameter());
							com.Parameters.Add(com.CreateParameter());
							DateTime now = DateTime.Now;
							DateTime limit = now.Add(this._cashingSpan);
							foreach (RadioProgram p in programs)
							{
								// Only programmes with at least CashingSpan of life left are
								// stored. For example, with 10 minutes and now at 12:00, a
								// programme expiring at 12:09 is skipped and one expiring at 12:10
								// is kept.
								if (p.ExpirationDate >= limit)
								{
									com.CommandText = "INSERT INTO Programs(Title,Personality,Comment,URL,Begin,End,ExpirationDate,StationID)VALUES (?,?,?,?,?,?,?,?)";
									com.Parameters[0].Value = p.Title;
									com.Parameters[1].Value = p.Personality;
									com.Parameters[2].Value = p.Comment;
									com.Parameters[3].Value = p.URL;
									com.Parameters[4].Value = p.Begin;
									com.Parameters[5].Value = p.End;
									com.Parameters[6].Value = p.ExpirationDate;
									// The numeric station key found or created above, not the
									// textual id.
									com.Parameters[7].Value = sidobj;
									com.ExecuteNonQuery();
								}
							}
						}
					}
					tran.Commit();
				}
				catch (DbException)
				{
					tran.Rollback();
				}
				catch (Exception)
				{
					tran.Rollback();
					throw;
				}
			}
		}

		private void InitDB(DbConnection con)
		{
			// All three statements share one transaction. If the first fails because the tables
			// already exist, the later ones are not attempted and the rollback leaves the file
			// unchanged.
			using (DbTransaction tran = con.BeginTransaction())
			{
				try
				{
					using (DbCommand com = con.CreateCommand())
					{
						com.Transaction = tran;

						//局テーブル作成
						//DBに用いる局IDを数値にして省容量化
						com.CommandText =
							@"CREATE TABLE StationIDs(
                                                            ID INTEGER PRIMARY KEY, 
                                                            StationID TEXT INT NOT NULL UNIQUE
                                                            )";
						com.ExecuteNonQuery();

						//番組テーブル作成
						com.CommandText =
							@"CREATE TABLE Programs(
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
						com.ExecuteNonQuery();

						//２テーブルを結合し、局ID、番組名、開始、終了時間順でソート
						com.CommandText =
							@"CREATE VIEW Standard AS
                                            SELECT StationIDs.StationID, Programs.Title, Programs.Begin, Programs.End,Programs.Personality, Programs.Comment, Programs.URL
                                            FROM  Programs,StationIDs
                                            WHERE Programs.StationID=StationIDs.ID
                                            ORDER BY StationIDs.StationID ASC,Programs.Begin ASC";
						com.ExecuteNonQuery();
					}
					tran.Commit();
				}
				catch (DbException)
				{
					tran.Rollback();
				}
				catch (Exception)
				{
					tran.Rollback();
					throw;
				}
			}
		}
	}
}
