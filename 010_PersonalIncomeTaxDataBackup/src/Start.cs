/*
 * Points the shared connection string at an SQLite file, backup.db, in the program's folder, then
 * creates the config, logs and backuprecordinfo tables in one batch if they are missing.
 */
using SOLMEREN.Tools;
using System;

namespace PersonalIncomeTaxDataBackup
{
    public static class Start
    {
        /// <summary>
        /// 程序主入口：创建数据库及各表
        /// </summary>
        public static void Init()
        {
            // FailIfMissing=false lets SQLite create backup.db on the first run; the file name is
            // joined straight onto BaseDirectory.
            DataBase.CONN = string.Format(@"Data Source=""{0}backup.db"";Version=3;Pooling=true;FailIfMissing=false", AppDomain.CurrentDomain.BaseDirectory);
            try
            {
                // Because of if not exists, calling Init again keeps existing tables and their
                // rows.
                DataBase.ExecuteNonQuery(@"
                create table if not exists config(
                    name NTEXT,
                    val NTEXT
                );

                create table if not exists logs(
                    id INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
                    logtime DATETIME,
                    content NTEXT
                );

                create table if not exists backuprecordinfo(
                    id INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
                    filesize NVARCHAR(20),
                    backuptime DATETIME,
                    backupmode NVARCHAR(10),
                    backupresult NVARCHAR(10),
                    filename NVARCHAR(255)
                );
                ");
            }
            catch (Exception ex)
            {
                // A failure is only logged, so Init returns normally even when the tables were not
                // made.
                Log.Write(ex);
            }
        }
    }
}
