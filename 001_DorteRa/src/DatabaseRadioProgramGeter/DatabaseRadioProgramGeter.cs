/*
 * Caches radio programme listings in a SQLite file in front of another IRadioProgramGeter.
 * GetPrograms first reads the requested station's day from the Stations and Programs tables. When
 * nothing is found, it asks the wrapped getter, opens a connection, tries to create the schema
 * with InitDB and stores the result with WriteDatabasePrograms. GetProgram looks for the single
 * programme airing at an instant and falls back to GetPrograms for that day and for the previous
 * one. Rows are stamped with their write date as ExpirationDate and are only read on that same
 * day; about once a day DeleteOldData purges older rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.SQLite;

using Radio;

namespace DatabaseRadioProgramGeter {
    public class DatabaseRadioProgramGeter : IRadioProgramGeter {

        /// <summary>
        /// The source consulted on a cache miss and for stations whose Freq is zero or less;
        /// ToString also delegates to it.
        /// </summary>
        public IRadioProgramGeter Geter {
            get;
            private set;
        }

        /// <summary>
        /// SQLite file name that is formatted into "Data Source=..." for every connection each
        /// operation opens; no connection is kept between calls.
        /// </summary>
        public string Path {
            get;
            private set;
        }

        /// <summary>
        /// Time of the last purge. Starting at MinValue makes the first GetPrograms call purge at
        /// once, since the gap to now is far above one day.
        /// </summary>
        DateTime _lastDelete = DateTime.MinValue;

        /// <summary>
        /// 各インスタンスを初期化します。
        /// </summary>
        public DatabaseRadioProgramGeter(string path, IRadioProgramGeter geter) {

            // An empty path is rejected with the same ArgumentNullException as a null one.
            if(string.IsNullOrEmpty(path)) {
                throw new ArgumentNullException("path");
            }
            if(geter == null) {
                throw new ArgumentNullException("geter");
            }

            Path = path;
            Geter = geter;

        }

        /// <summary>
        /// Every connection comes from here, so all SQL below uses SQLite syntax and positional '?'
        /// parameters.
        /// </summary>
        private DbConnection CreateConnection() {
            return new SQLiteConnection();
        }

        /// <summary>
        /// Purges cached data inside one transaction: first stations that no programme references,
        /// then programmes whose ExpirationDate is before today. Stations are checked before
        /// programmes are removed, so a station whose last programmes expire in this pass stays
        /// until the next purge. Database errors, including failing to open the file, roll back and
        /// are swallowed; any other exception rolls back and propagates.
        /// </summary>
        private void DeleteOldData() {
            try {
                using(var cn = CreateConnection()) { //DB接続を開く
                    cn.ConnectionString = string.Format("Data Source={0}", Path);

                    cn.Open();
                    using(var tra = cn.BeginTransaction()) {
                        try {
                            using(var cm = cn.CreateCommand()) {
                                cm.Transaction = tra;

                                cm.CommandText = "DELETE FROM Stations WHERE NOT ID IN(SELECT Station FROM Programs GROUP BY Station)";
                                cm.ExecuteNonQuery();
                                cm.Parameters.Clear();

                                // Rows written today carry today's date, so only rows from earlier
                                // days match.
                                cm.CommandText = "DELETE FROM Programs WHERE ExpirationDate<? ";
                                cm.Parameters.Add(cm.CreateParameter());
                                cm.Parameters[0].Value = DateTime.Now.Date;
                                cm.ExecuteNonQuery();
                                cm.Parameters.Clear();
                            }
                            tra.Commit();
                        }
                        catch(DbException) {
                            tra.Rollback();
                        }
                        catch(Exception) {
                            tra.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch(DbException) {
            }
        }

        /// <summary>
        /// Returns the cached programmes for a station, or null when no row matches or a database
        /// error occurs, so callers treat both as a miss. With time false it selects programmes
        /// beginning on date's calendar day; with time true it selects those running at the instant
        /// date. Only rows written today pass the ExpirationDate filter.
        /// </summary>
        private RadioProgram[] ReadDatabasePrograms(RadioStation station, DateTime date, bool time) {

            try {
                using(var cn = CreateConnection()) { //DB接続を開く
                    cn.ConnectionString = string.Format("Data Source={0}", Path);
                    cn.Open();

                    //DB接続を開いた後で
                    using(var cm = cn.CreateCommand()) { //DBのコマンドを作成

                        // Day mode uses the half-open range from midnight of date to the next
                        // midnight. For a date at 15:30 the bounds are 00:00 of that day and 00:00
                        // of the next, so a programme beginning at 23:30 is included and one
                        // beginning at 00:00 the next day is not.
                        if(!time) {
                            cm.CommandText = @"SELECT Title,Personality,Comment,URL,Begin,End FROM Programs 
                                                WHERE (Begin>=? AND Begin<?)
                                                        AND(Station=(SELECT ID FROM Stations WHERE Frequency=? AND RadioMode=?)
                                                        AND ExpirationDate>=?)";
                        }
                        else {
                            // Instant mode: a programme from 10:00 to 11:00 matches at 10:00 and
                            // 10:59 but not at 11:00.
                            cm.CommandText = @"SELECT Title,Personality,Comment,URL,Begin,End FROM Programs 
                                                WHERE (Begin<=? AND End>?)
                                                        AND(Station=(SELECT ID FROM Stations WHERE Frequency=? AND RadioMode=?)
                                                        AND ExpirationDate>=?)";
                        }

                        // Five positional parameters, filled below in the order the '?' markers
                        // appear: two time bounds, frequency, mode as an integer, today's date.
                        cm.Parameters.Add(cm.CreateParameter());
                        cm.Parameters.Add(cm.CreateParameter());
                        cm.Parameters.Add(cm.CreateParameter());
                        cm.Parameters.Add(cm.CreateParameter());
                        cm.Parameters.Add(cm.CreateParameter());
                        if(!time) {
                            cm.Parameters[0].Value = date.Date;
                            cm.Parameters[1].Value = date.AddDays(1).Date;
                        }
                        else {
                            // Both markers take the same instant.
                            cm.Parameters[0].Value = date;
                            cm.Parameters[1].Value = date;
                        }
                        
                        
                        
                        // The station is found by frequency and numeric mode, not by name; if no
                        // Stations row matches, the subquery yields NULL and no programme matches.
                        cm.Parameters[2].Value = station.Freq;
                        cm.Parameters[3].Value = (int)station.Mode;
                        cm.Parameters[4].Value = DateTime.Now.Date;

                        using(var r = cm.ExecuteReader()) {
                            List<RadioProgram> lx = new List<RadioProgram>();
                            while(r.Read()) {
                                RadioProgram p = new RadioProgram(station);
                                p.Title = r[0] as string;
                                p.Personality = r[1] as string;
                                p.Comment = r[2] as string;
                                p.URL = r[3] as string;
                                // Begin and End are cast directly, relying on the DATE columns
                                // being read back as DateTime.
                                p.Begin = (DateTime)r[4];
                                p.End = (DateTime)r[5];

                                lx.Add(p);

                            }
                            // An empty result becomes null instead of an empty array, which
                            // GetPrograms treats as a cache miss.
                            if(lx.Count == 0) {
                                return null;
                            }
                            return lx.ToArray();
                        }
                    }
                }
            }
            catch(DbException) {
            }
            return null;
        }
        /// <summary>
        /// Stores one day's programmes on an already open connection in one transaction. It finds
        /// the station's ID, creating the Stations row when absent. It then counts the rows already
        /// cached for that day and inserts the programmes only when the count is zero, so repeating
        /// the call does not duplicate a day. A DbException rolls back and is swallowed; other
        /// exceptions roll back and propagate.
        /// </summary>
        private void WriteDatabasePrograms(DbConnection con, RadioStation station, DateTime date,RadioProgram[] programs) {

            using(var tra = con.BeginTransaction()) {
                try {
                    using(var cm = con.CreateCommand()) {
                        cm.Transaction = tra;

                        cm.CommandText = @"SELECT ID FROM Stations WHERE Frequency=? AND RadioMode=?";
                        cm.Parameters.Add(cm.CreateParameter());
                        cm.Parameters.Add(cm.CreateParameter());
                        cm.Parameters[0].Value = station.Freq;
                        cm.Parameters[1].Value = (int)station.Mode;
                        var sid = cm.ExecuteScalar();
                        cm.Parameters.Clear();
                        // ExecuteScalar returns null when no row matches; the new row's ID is then
                        // read back with the same frequency and mode lookup.
                        if(sid == null) {//まだ局情報がない場合
                            cm.CommandText = "INSERT INTO Stations(Title,Frequency,RadioMode ) VALUES (?,?,?)";
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters[0].Value = station.Name;
                            cm.Parameters[1].Value = station.Freq;
                            cm.Parameters[2].Value = (int)station.Mode;
                            cm.ExecuteNonQuery(); //局情報を作成

                            cm.Parameters.Clear();
                            cm.CommandText = "SELECT ID FROM Stations WHERE Frequency=? AND RadioMode=?";
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters[0].Value = station.Freq;
                            cm.Parameters[1].Value = (int)station.Mode;
                            sid = cm.ExecuteScalar(); //局情報の識別子を再取得する。
                            cm.Parameters.Clear();
                        }

                        // Same day window and today's ExpirationDate filter as the day read, so it
                        // counts exactly the rows ReadDatabasePrograms would return.
                        cm.CommandText = @"SELECT Count(*) FROM Programs 
                                                WHERE (Begin>=? AND Begin<?)
                                                        AND(Station=(SELECT ID FROM Stations WHERE Frequency=? AND RadioMode=?)
                                                        AND ExpirationDate>=?)";

                        cm.Parameters.Add(cm.CreateParameter());
                        cm.Parameters.Add(cm.CreateParameter());
                        cm.Parameters.Add(cm.CreateParameter());
                        cm.Parameters.Add(cm.CreateParameter());
                        cm.Parameters.Add(cm.CreateParameter());

                        cm.Parameters[0].Value = date.Date;
                        cm.Parameters[1].Value = date.AddDays(1).Date;
                        cm.Parameters[2].Value = station.Freq;
                        cm.Parameters[3].Value = (int)station.Mode;
                        cm.Parameters[4].Value = DateTime.Now.Date;

                        // Count(*) is converted through its string form, so whichever integer type
                        // the provider returns parses.
                        long Count = long.Parse(cm.ExecuteScalar().ToString());
                        cm.Parameters.Clear();

                        if(Count == 0) {//データベースに存在しない場合

                            // Eight parameters are created once and reused for every programme;
                            // only their values change per row.
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters.Add(cm.CreateParameter());
                            cm.Parameters.Add(cm.CreateParameter());

                            //データベースに保存する
                            foreach(var i in programs) {
                                cm.CommandText = @"INSERT INTO Programs(Title,Personality,Comment,URL,Begin,End,ExpirationDate,Station)VALUES (?,?,?,?,?,?,?,?)";
                                cm.Parameters[0].Value = i.Title;
                                cm.Parameters[1].Value = i.Personality;
                                cm.Parameters[2].Value = i.Comment;
                                cm.Parameters[3].Value = i.URL;
                                cm.Parameters[4].Value = i.Begin;
                                cm.Parameters[5].Value = i.End;
                                // ExpirationDate is the write date, so these rows are served only
                                // for the rest of today and DeleteOldData removes them from
                                // tomorrow on.
                                cm.Parameters[6].Value = DateTime.Now.Date;
                                // sid is the station ID found or created above, linking each
                                // programme to its station.
                                cm.Parameters[7].Value = sid;
                                cm.ExecuteNonQuery();
                            }
                        }

                    }
                    tra.Commit();
                }
                catch(DbException) {
                    tra.Rollback();
                }
                catch(Exception) {
                    tra.Rollback();
                    throw;
                }

            }
        }
        /// <summary>
        /// Creates the schema in one transaction: RadioModes, Stations, Programs, the four mode
        /// rows and the Standard view. It runs before every write. On an existing database the
        /// first CREATE TABLE raises a DbException, which rolls back the whole transaction and is
        /// swallowed, leaving the existing schema as it was.
        /// </summary>
        private void InitDB(DbConnection con) {



            using(var tra = con.BeginTransaction()) {
                try {

                    #region RadioModesテーブル
                    using(var cm = con.CreateCommand()) {
                        cm.Transaction = tra;

                        cm.CommandText = @"CREATE TABLE RadioModes(ID INTEGER PRIMARY KEY, 
                                                            Title TEXT )";
                        cm.ExecuteNonQuery();
                    }
                    #endregion

                    #region Stationsテーブル
                    using(var cm = con.CreateCommand()) {
                        cm.Transaction = tra;

                        cm.CommandText = @"CREATE TABLE Stations(ID INTEGER PRIMARY KEY, 
                                                            Title TEXT,
                                                            Frequency  INT NOT NULL,
                                                            RadioMode  INT NOT NULL, 
                                                               
                                                            FOREIGN KEY(RadioMode) REFERENCES RadioModes(ID)
                                                           
                                                            )";
                        cm.ExecuteNonQuery();
                    }
                    #endregion
                    #region Programsテーブル
                    using(var cm = con.CreateCommand()) {
                        cm.Transaction = tra;

                        cm.CommandText = @"CREATE TABLE Programs(ID INTEGER PRIMARY KEY, 
                                                            Title TEXT,
                                                            Personality TEXT,
                                                            Comment TEXT,
                                                            URL TEXT,

                                                            Begin DATE NOT NULL,
                                                            End DATE NOT NULL,
                                                            ExpirationDate DATE NOT NULL,

                                                            Station INT NOT NULL,

                                                            FOREIGN KEY(Station) REFERENCES Stations(ID)
                                                            )";
                        cm.ExecuteNonQuery();
                    }
                    #endregion

                    using(var cm = con.CreateCommand()) {
                        cm.Transaction = tra;

                        // Mode IDs 0 to 3 (Unknown, AM, FM, TV) are the values Stations.RadioMode
                        // refers to.
                        cm.CommandText = @"INSERT INTO RadioModes(ID,Title) VALUES (0,'Unknown')";
                        cm.ExecuteNonQuery();
                    }
                    using(var cm = con.CreateCommand()) {
                        cm.Transaction = tra;

                        cm.CommandText = @"INSERT INTO RadioModes(ID,Title) VALUES (1,'AM')";
                        cm.ExecuteNonQuery();
                    }
                    using(var cm = con.CreateCommand()) {
                        cm.Transaction = tra;

                        cm.CommandText = @"INSERT INTO RadioModes(ID,Title) VALUES (2,'FM')";
                        cm.ExecuteNonQuery();
                    }
                    using(var cm = con.CreateCommand()) {
                        cm.Transaction = tra;

                        cm.CommandText = @"INSERT INTO RadioModes(ID,Title) VALUES (3,'TV')";
                        cm.ExecuteNonQuery();
                    }

                    
                    #region テーブルの結合用ビュー

                    using(var cm = con.CreateCommand()) {
                        cm.Transaction = tra;

                        // Joins each programme to its station and mode name, ordered by frequency
                        // and then start time.
                        cm.CommandText = @"CREATE VIEW Standard AS
                                            SELECT Stations.Title, RadioModes.Title, Stations.Frequency,Programs.Title, Programs.Begin, Programs.End,Programs.Personality, Programs.Comment, Programs.URL
                                            FROM  Programs,Stations,RadioModes
                                            WHERE Programs.Station=Stations.ID AND Stations.RadioMode=RadioModes.ID
                                            ORDER BY Stations.Frequency ASC,Programs.Begin ASC";
                        cm.ExecuteNonQuery();
                    }

                    #endregion

                    tra.Commit();
                }
                catch(DbException) {
                    tra.Rollback();
                }
                catch(Exception) {
                    tra.Rollback();
                    throw;
                }

            }
        }







        /// <summary>
        /// Delegates to the wrapped getter, so the cache presents itself as its source.
        /// </summary>
        public override string ToString() {
            return Geter.ToString();
        }

        /// <summary>
        /// Stations with Freq greater than zero go through the cache; others always call the
        /// wrapped getter directly and are never stored. The purge check runs after the lookup on
        /// every call, whichever path was taken.
        /// </summary>
        public RadioProgram[] GetPrograms(RadioStation station, DateTime date) {
            if(station == null) {
                throw new ArgumentNullException("station");
            }
            RadioProgram[] programs;
            if(station.Freq > 0) {
                programs = ReadDatabasePrograms(station, date, false);

                if(programs == null) {
                    //該当するレコードがなかった
                    programs = Geter.GetPrograms(station, date); //番組情報の取得

                    // Storage failures are swallowed here, so the programmes from the wrapped
                    // getter are still returned when the file cannot be opened or written.
                    try {
                        using(var cn = CreateConnection()) { //DB接続を開く
                            cn.ConnectionString = string.Format("Data Source={0}", Path);
                            cn.Open();
                            // Creates the tables on a new file; on an existing one the attempt
                            // fails inside InitDB and is ignored, so the write can follow.
                            InitDB(cn);//DBの初期化

                            //DB接続を開いた後で
                            WriteDatabasePrograms(cn, station, date, programs);
                        }
                    }
                    catch(DbException) {
                    }
                }
            }
            else {
                programs = Geter.GetPrograms(station, date);
            }
            // A call 25 hours after the last purge gives 1.04 days and purges; one after 23 hours
            // does not.
            if((DateTime.Now - _lastDelete).TotalDays > 1) {
                //前回の削除から1日以上経った
                _lastDelete = DateTime.Now;
                DeleteOldData();//古い番組情報の削除
            }
            return programs;
        }

        /// <summary>
        /// Returns the programme airing at the instant date, or null when none is found. It tries
        /// the cache with an instant query, then the full day's list via GetPrograms, then the
        /// previous day's list, because a programme that starts before midnight can still be
        /// running at date.
        /// </summary>
        public RadioProgram GetProgram(RadioStation station, DateTime date) {
            if(station == null) {
                throw new ArgumentNullException("station");
            }
            RadioProgram[] programs;
            if(station.Freq > 0) {
                programs = ReadDatabasePrograms(station, date, true);
                if(programs != null) {
                    // If several rows match, the first one the query returns is taken.
                    return programs[0];
                }
            }

            //データベースから読めなかった（リモットから読み込みに）
            programs = GetPrograms(station, date);
            // Same half-open test as the instant query: Begin is inclusive, End exclusive.
            foreach(var i in programs) {
                if(date >= i.Begin && date < i.End) {
                    return i;
                }
            }

            //前日分
            programs = GetPrograms(station, date.AddDays(-1));
            // A programme running from 23:00 to 01:00 is not in the list for the day of a 00:30
            // instant, because it starts the day before; only this pass finds it.
            foreach(var i in programs) {
                if(date >= i.Begin && date < i.End) {
                    return i;
                }
            }
            return null;
        }
    }
}
