/*
 * Runs a stored procedure on a caller-supplied connection and loads every returned row into a
 * DataTable. Each call, whether it succeeds or throws, reports one timing sample to a single
 * static callback. Because the callback is static, all DatabaseContext instances share it, and
 * each call to SetQueryStatisticsCallback replaces the previous one.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Privobex.Data
{
    public sealed record DbQueryStatistic(string StoredProcedure, DateTimeOffset StartTime, TimeSpan Duration, int RowCount, Exception Error);

    public sealed class DatabaseContext(DbConnection connection)
    {
        private static Action<DbQueryStatistic> queryStatisticsCallback;

        public static void SetQueryStatisticsCallback(Action<DbQueryStatistic> callback)
        {
            queryStatisticsCallback = callback;
        }

        public DataTable ExecuteStoredProcedure(string storedProcedure)
        {
            var startTime = DateTimeOffset.Now;
            var table = new DataTable();
            Exception error = null;
            try
            {
                using var command = connection.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = storedProcedure;
                using var reader = command.ExecuteReader();
                table.Load(reader);
                return table;
            }
            catch (Exception exception)
            {
                error = exception;
                throw;
            }
            finally
            {
                // This runs after both the return and the rethrow, so a failed call is still
                // reported. On failure, RowCount is whatever rows had loaded before the error and
                // Error holds the exception; on success, Error is null.
                queryStatisticsCallback?.Invoke(new DbQueryStatistic(storedProcedure, startTime, DateTimeOffset.Now - startTime, table.Rows.Count, error));
            }
        }
    }
}
