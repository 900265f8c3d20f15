using System;
using System.Collections.Generic;
using Assistant.Models;
using Assistant.ViewModels;
using StackExchange.Redis;

namespace Assistant.Tests
{
    /// <summary>
    /// Each test class works in a database of its own on the server at localhost:6379, emptied
    /// before each test, through a RedisDetailService of its own.
    /// </summary>
    public abstract class RedisTest : IDisposable
    {
        protected const string Host = "localhost";
        protected const int Port = 6379;
        protected const string Password = null;

        private static readonly ConnectionMultiplexer Admin = ConnectionMultiplexer.Connect($"{Host}:{Port},allowAdmin=true");

        protected readonly RedisDetailService Service = new RedisDetailService();
        protected readonly int Db;

        protected RedisTest(int db)
        {
            Db = db;
            Admin.GetServer(Host, Port).FlushDatabase(db);
        }

        protected IDatabase Database => Admin.GetDatabase(Db);

        /// <summary>
        /// Every key of the database, read page by page as the key list reads them.
        /// </summary>
        protected List<RedisKeyModel> AllKeys(int pageSize = 10)
        {
            var keys = new List<RedisKeyModel>();
            long cursor = 0;
            do
            {
                cursor = Service.PageKeys(Host, Port, Password, Db, cursor, pageSize, keys);
            } while (cursor != -1);
            return keys;
        }

        public void Dispose()
        {
            Service.Close(Host, Port);
        }
    }
}
