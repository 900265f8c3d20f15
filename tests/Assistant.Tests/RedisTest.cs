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
        /// Every item that a paging call yields from cursor 0, continued with the cursor it returns
        /// until -1, and how many pages that took.
        /// </summary>
        protected static List<T> AllPages<T>(Func<long, List<T>, long> page, out int pages)
        {
            var items = new List<T>();
            long cursor = 0;
            pages = 0;
            do
            {
                cursor = page(cursor, items);
                pages++;
            } while (cursor != -1);
            return items;
        }

        protected List<RedisKeyModel> AllKeys()
        {
            return AllPages<RedisKeyModel>((cursor, keys) => Service.PageKeys(Host, Port, Password, Db, cursor, 10, keys), out _);
        }

        public void Dispose()
        {
            Service.Close(Host, Port);
        }
    }
}
