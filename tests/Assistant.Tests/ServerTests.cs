/*
 * Tests server-level reads in database 1. getRedisModel with full info fills every section, while
 * without it only the form values are copied. getRedisModelForMonitor fills what the dashboard
 * reads and leaves replication out. Close drops the repository held for a host and port, so the
 * next call makes a new one.
 */
using Xunit;

namespace Assistant.Tests
{
    public class ServerTests : RedisTest
    {
        public ServerTests() : base(1)
        {
        }

        [Fact]
        public void ReadsFullInfoThenReconnectsAfterClose()
        {
            Service.AddNewString(Host, Port, Password, Db, "a");

            // The last argument true asks for the server's info; without it no server call is
            // made, as the second test shows.
            var model = Service.getRedisModel("local", Host, Port, Password, true);

            Assert.Equal("local", model.Name);
            Assert.Equal("6379", model.Port);
            Assert.False(string.IsNullOrEmpty(model.RedisServerDetailModel.RedisVersion));
            Assert.Equal("6379", model.RedisServerDetailModel.TCPPort);
            Assert.NotNull(model.RedisClientModel.ConnectedClients);
            Assert.True(model.RedisMemoryModel.UsedMemoryRSSNum > 0);
            Assert.NotNull(model.RedisPersistenceModel.RdbLastBgsaveStatus);
            Assert.NotNull(model.RedisStatsModel.TotalCommandsProcessed);
            Assert.Equal("master", model.RedisReplicationModel.Role);
            Assert.NotNull(model.RedisCpuModel.UsedCpuSys);
            Assert.Equal("0", model.RedisClusterModel.ClusterEnabled);
            // Database 1 holds one key with no expiry, so its keyspace text starts
            // "keys=1,expires=0".
            Assert.StartsWith("keys=1,expires=0", model.RedisKeyspaceModel.Db1);

            // The repository is held per host and port; after Close the service makes a new one.
            var closed = Service.GetRedisRepository(Host, Port, Password);
            Service.Close(Host, Port);

            Assert.NotSame(closed, Service.GetRedisRepository(Host, Port, Password));
            // Paging still works through the new repository and finds the one string key.
            Assert.Equal("STR", Assert.Single(AllKeys()).Type);
        }

        [Fact]
        public void ModelWithoutServerInfoMakesNoServerCall()
        {
            // Nothing listens on port 1, so any server call would throw.
            var model = Service.getRedisModel("none", Host, 1, "secret");

            Assert.Equal("1", model.Port);
            Assert.Equal("secret", model.Password);
            // The section models exist even without server info, but their fields stay null.
            Assert.Null(model.RedisServerDetailModel.RedisVersion);
            Assert.Null(model.RedisKeyspaceModel.Db0);
        }

        [Fact]
        public void MonitorModelHoldsWhatTheDashboardParses()
        {
            Service.AddNewString(Host, Port, Password, Db, "a");
            Service.AddNewString(Host, Port, Password, Db, "b");
            // Only b expires, so the keyspace text below reads expires=1.
            Database.KeyExpire("b", System.TimeSpan.FromMinutes(5));

            var model = Service.getRedisModelForMonitor("local", Host, Port, Password);

            Assert.False(string.IsNullOrEmpty(model.RedisServerDetailModel.RedisVersion));
            Assert.False(string.IsNullOrEmpty(model.RedisServerDetailModel.Os));
            Assert.NotNull(model.RedisServerDetailModel.UptimeInDays);
            Assert.NotNull(model.RedisMemoryModel.TotalSystemMemory);
            Assert.True(model.RedisMemoryModel.UsedMemoryRSSNum > 0);
            Assert.True(int.Parse(model.RedisClientModel.ConnectedClients) >= 1);
            Assert.NotNull(model.RedisClientModel.BlockedClients);
            // These parses throw on text that is not a number, so they check the format without an
            // Assert.
            double.Parse(model.RedisStatsModel.InstantaneousInputKbps, System.Globalization.CultureInfo.InvariantCulture);
            double.Parse(model.RedisStatsModel.InstantaneousOutputKbps, System.Globalization.CultureInfo.InvariantCulture);
            int.Parse(model.RedisStatsModel.InstantaneousOpsPerSec);
            Assert.StartsWith("keys=2,expires=1", model.RedisKeyspaceModel.Db1);
            // The monitor read skips replication and leaves that section null.
            Assert.Null(model.RedisReplicationModel);
        }
    }
}
