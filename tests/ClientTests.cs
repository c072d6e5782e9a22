/*
 * Exercises the server client directly against the primary and standby servers that ServerFixture
 * runs, with settings built from their ports. Most tests open a session for a user, read its
 * security string, turn a PIN into a one-time code with ServerFixture.CodeFor and submit it.
 * Others fetch images or poll push results for that session. A free port where nothing listens
 * serves as an unreachable server, which drives the failover checks through SwivelMonitor and
 * through the UseStandby value a new client reports.
 */
using System;
using System.Drawing;
using System.Net;
using com.cydalix.authprovider;
using Xunit;

namespace Security.Tests
{
    public class ClientTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture servers;
        private readonly SwivelSettings settings;

        public ClientTests(ServerFixture servers)
        {
            this.servers = servers;
            // Both ports are given, so clients built from these settings have a standby to move
            // to.
            settings = ServerFixture.Settings(servers.PrimaryPort, servers.StandbyPort);
        }

        private string SecurityString(SwivelAuthClient client, string sessionId)
        {
            // Each read of the security string asserts status 200, so a later code mismatch cannot
            // hide a failed fetch.
            var text = client.GetSCText(sessionId, out var status);
            Assert.Equal(200, status);
            return text;
        }

        [Fact]
        public async System.Threading.Tasks.Task PingAndUserExists()
        {
            using (var client = new SwivelAuthClient(settings))
            {
                Assert.True(await client.Ping(false));
                Assert.True(await client.Ping(true));
                Assert.True(client.UserExists("alice"));
                Assert.False(client.UserExists("mallory"));
                // Nothing listens on a free port, so the awaited Ping returns false rather than
                // ending the test with an exception.
                Assert.False(await new SwivelAuthClient(ServerFixture.Settings(ServerFixture.FreePort()), false, false).Ping(false));
            }

            // Self-signed certificates are accepted on the client's own requests, not process-wide.
            var selfSigned = ServerFixture.Settings(servers.PrimaryPort);
            selfSigned.AcceptSelfSigned = true;
            Assert.True(new SwivelAuthClient(selfSigned, false, false).UserExists("alice"));
            Assert.Null(ServicePointManager.ServerCertificateValidationCallback);
        }

        [Fact]
        public void StartSessionAndSecurityString()
        {
            using (var client = new SwivelAuthClient(settings))
            {
                var sessionId = client.StartSession("alice");
                Assert.NotEmpty(sessionId);
                var text = SecurityString(client, sessionId);
                // Sorting the characters checks that the string holds each of the ten digits once;
                // for example '3095172864' sorts to '0123456789'.
                Assert.Equal("0123456789", string.Concat(System.Linq.Enumerable.OrderBy(text, c => c)));

                // For an unknown user, StartSession returns an empty id, but with the second
                // argument true it returns a 32-character lowercase hex id; an unknown session id
                // returns an empty string and a status other than 200.
                Assert.Equal("", client.StartSession("mallory"));
                Assert.Matches("^[0-9a-f]{32}$", client.StartSession("mallory", true));
                Assert.Equal("", client.GetSCText("unknown", out var status));
                Assert.NotEqual(200, status);
            }
        }

        [Fact]
        public void LoginChecksTheOneTimeCode()
        {
            using (var client = new SwivelAuthClient(settings))
            {
                var text = SecurityString(client, client.StartSession("alice"));
                Assert.True(client.Login("alice", "", ServerFixture.CodeFor("1234", text)));

                text = SecurityString(client, client.StartSession("alice"));
                // Error is cleared first, so the assertion sees the value set by this failed login
                // and not one left over from earlier calls.
                client.Error = null;
                Assert.False(client.Login("alice", "", ServerFixture.CodeFor("4321", text)));
                Assert.Equal("AGENT_ERROR_BAD_OTC", client.Error);
            }

            // Users unknown to the server may pass, but not when the server cannot be asked.
            var unreachable = ServerFixture.Settings(ServerFixture.FreePort());
            unreachable.AllowNonSwivelUsers = true;
            Assert.False(new SwivelAuthClient(unreachable, false, false).Login("mallory", "", "1234"));
        }

        [Fact]
        public void ChangePinTakesTheNewPin()
        {
            using (var client = new SwivelAuthClient(settings))
            {
                var text = SecurityString(client, client.StartSession("bob"));
                // The codes for the current PIN and the new PIN come from the same security
                // string. bob's PIN stays 5555 on the class fixture's server for the rest of the
                // run.
                Assert.True(client.ChangePin("bob", "", "", ServerFixture.CodeFor("9070", text), ServerFixture.CodeFor("5555", text)));

                text = SecurityString(client, client.StartSession("bob"));
                Assert.True(client.Login("bob", "", ServerFixture.CodeFor("5555", text)));
            }
        }

        [Fact]
        public void ImagesFromTheServer()
        {
            using (var client = new SwivelAuthClient(settings))
            {
                int status;
                var sessionId = client.StartSession("alice");
                // GetImage takes either a session id or a username; a width above 1 is taken as
                // proof that a real image was decoded.
                Assert.True(client.GetImage(sessionId, null, out status).Width > 1);
                Assert.Equal(200, status);
                Assert.True(client.GetImage(null, "alice", out status).Width > 1);
                // An unknown user still gets an image, drawn from a random string.
                Assert.True(client.GetImage(null, "mallory", out status).Width > 1);
                Assert.True(client.GetMessage(null, "alice", out status).Width > 1);
                Assert.Equal(200, status);

                Assert.True(client.GetPinpadImageForSessionId(sessionId, "P:3", out status).Width > 1);
                Assert.Equal(200, status);
                Assert.True(client.GetPinpadImageForUsername("alice", "P:3", out status).Width > 1);
                Assert.Equal(200, status);
            }
        }

        [Fact]
        public void PushAnswersAfterTheDeviceApproves()
        {
            using (var client = new SwivelAuthClient(settings))
            {
                int status;
                var sessionId = client.StartSession("alice");
                Assert.True(client.GetOneTouch(sessionId, null, out status).Width > 1);
                // Before approval the push result is FAIL; calling the approve servlet does what
                // the device would do.
                Assert.Contains("<Result>FAIL</Result>", client.GetOneTouchResponse(sessionId, out status));

                new WebClient().DownloadString(settings.GetServletAddress("approve") + "?sessionid=" + sessionId);
                // The code is computed from the session's current security string before the poll,
                // so the PASS response must carry exactly this code.
                var code = ServerFixture.CodeFor("1234", SecurityString(client, sessionId));
                var response = client.GetOneTouchResponse(sessionId, out status);
                Assert.Equal(200, status);
                Assert.Contains("<Result>PASS</Result>", response);
                Assert.Contains("<OTC>" + code + "</OTC>", response);
            }

            // A server that cannot be reached is reported without the stack trace.
            var down = new SwivelAuthClient(ServerFixture.Settings(ServerFixture.FreePort()), false, false);
            // ' at ' starts each frame line of a .NET stack trace; downStatus is not checked.
            Assert.DoesNotContain(" at ", down.GetOneTouchResponse("session", out var downStatus));
        }

        [Fact]
        public void FailoverToTheStandbyWhilePrimaryIsDown()
        {
            var down = ServerFixture.Settings(ServerFixture.FreePort(), servers.StandbyPort);
            // Once started, the monitor has probed both ports: the primary reports inactive and
            // the standby active, and this is the state in which the next client built from these
            // settings reports UseStandby.
            var monitor = SwivelMonitor.GetMonitor(down);
            monitor.Start();
            Assert.False(monitor.PrimaryActive);
            Assert.True(monitor.StandbyActive);
            monitor.Release();

            using (var client = new SwivelAuthClient(down))
            {
                Assert.True(client.UseStandby);
                // Secret2 is sent to the standby, which knows the session afterwards.
                var sessionId = client.StartSession("alice");
                Assert.NotEmpty(sessionId);
                // The image address follows the server that was chosen, so it carries the
                // standby's port.
                Assert.StartsWith("http://127.0.0.1:" + servers.StandbyPort + "/", client.ImageAddress);
                client.GetSCText(sessionId, out var status);
                Assert.Equal(200, status);
            }

            using (var client = new SwivelAuthClient(settings))
            {
                Assert.False(client.UseStandby);
                var sessionId = client.StartSession("alice");
                new SwivelAuthClient(settings, false, false).GetSCText(sessionId, out var primaryStatus);
                // With the third argument true the client asks the standby, which does not know a
                // session opened on the primary, so its status is not 200.
                new SwivelAuthClient(settings, false, true).GetSCText(sessionId, out var standbyStatus);
                Assert.Equal(200, primaryStatus);
                Assert.NotEqual(200, standbyStatus);
            }
        }

        [Fact]
        public void ClientAfterTheLastReleaseSeesThePrimaryGoDown()
        {
            var port = ServerFixture.FreePort();
            // A separate primary on its own port can be stopped without affecting the class
            // fixture's servers.
            var primary = new SentryServer.Server(port, ServerFixture.PrimarySecret, ServerFixture.Users);
            primary.Start();
            var local = ServerFixture.Settings(port, servers.StandbyPort);
            using (var first = new SwivelAuthClient(local))
            {
                Assert.False(first.UseStandby);
            }

            primary.Dispose();

            // This client is built after the first one was disposed and the primary was stopped,
            // and it must find the primary down instead of reusing the earlier result.
            using (var second = new SwivelAuthClient(local))
            {
                Assert.True(second.UseStandby);
            }
        }
    }
}
