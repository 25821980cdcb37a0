/*
 * Sets the SQLite connection string for the shared DataBase helper, then creates the config, logs
 * and taskinfo tables in one batch, logging any failure instead of throwing.
 */
using SOLMEREN.Tools;
using System;
using System.Windows;

namespace TomatoClock
{
    public static class Start
    {
        /// <summary>
        /// 程序主入口
        /// </summary>
        public static void Init()
        {
            //创建数据库
            CreateDataBase();
        }
        /// <summary>
        /// 首次启动，创建数据库，创建各种表
        /// </summary>
        private static void CreateDataBase()
        {
            try
            {
                // CONN must be set before any DataBase call; the database file sits in the
                // application base directory and FailIfMissing=false lets SQLite create it when it
                // is absent.
                DataBase.CONN = string.Format(@"Data Source=""{0}tomatomust.dll"";Version=3;Password=""YOUR_DB_PASSWORD"";Pooling=true;FailIfMissing=false;Read Only=false", AppDomain.CurrentDomain.BaseDirectory);
                DataBase.ExecuteNonQuery(@"

                create table config(
                    name NTEXT,
                    val NTEXT
                );

                create table logs(
                    id INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
                    logtime DATETIME,
                    content NTEXT
                );
                
                create table taskinfo(
                    id INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
                    userid NVARCHAR(50),
                    content NVARCHAR(255),
                    starttime DATETIME,
                    endtime DATETIME,
                    timespan NVARCHAR(5),
                    taskstate NVARCHAR(20),
                    remindtime NVARCHAR(20),
                    issuspend NVARCHAR(2),
                    isfinish NVARCHAR(2),
                    passedtime NVARCHAR(5),
                    createtime DATETIME
                );

                ");
            }
            catch (Exception ex)
            {
                // Failures, such as a table that already exists on a later start, are only logged
                // here and not rethrown.
                Log.Write(ex);
            }
        }
    }
}
