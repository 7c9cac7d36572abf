/*
 * Tests AppServerProxy against a live AppService that each test instance hosts on a free loopback
 * port. The server's console log is captured so that tests can check what actually reached the
 * server. Each test usually logs in first, because the server rejects any other call on a session
 * that has not logged in. Other tests abort and restart the host on the same port to check how the
 * proxy recovers when a session is lost. Dispose tears down the proxy and then the host.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using AppServer;
using Xunit;

namespace AppClient.Tests {
    // Each test drives AppServerProxy as the Delphi client does, against the stand-in server hosted here on its own port.
    public class AppServerProxyTests : IDisposable {
        readonly int port;
        ServiceHost host;
        readonly AppServerProxy proxy = new AppServerProxy();
        readonly StringWriter serverLog = new StringWriter();

        /// <summary>
        /// Binding to port 0 lets the system pick a free port. Stopping the listener frees the port
        /// for AppService, and the port is kept so the reconnect test can restart a host on it.
        /// </summary>
        public AppServerProxyTests() {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // AppService writes its call log with Console.WriteLine, so redirecting output here
            // sends every later log line into serverLog, where the tests search it.
            Console.SetOut(serverLog);
            // Start stores the user and password in static fields, so every Start call replaces
            // the credentials for all sessions.
            host = AppService.Start(port, "ana", "secreto");
            proxy.Set_Appserver("127.0.0.1:" + port, "KBiMdeju");
        }

        /// <summary>
        /// This also runs after DisposesAfterTheServerIsGone, so it must tolerate a second Dispose
        /// and an Abort of a host that is already aborted.
        /// </summary>
        public void Dispose() {
            proxy.Dispose();
            host.Abort();
        }

        int Login(string password, out object data, out string error) {
            return proxy.ProgramLogin(new object[] { "ana", password }, out data, out error);
        }

        void Login() {
            Assert.Equal(0, Login("secreto", out object data, out string error));
        }

        [Fact]
        public void LoginAnswersTheUserOrTheRefusal() {
            Assert.Equal(0, Login("secreto", out object data, out string error));
            Assert.Equal(new object[] { "ana" }, data);
            Assert.Equal(1, Login("otra", out data, out error));
            Assert.Equal("Usuario o clave incorrectos", error);
        }

        [Fact]
        public void ReadsThroughAProvider() {
            Login();
            object ownerData = null, parameters = DBNull.Value;
            proxy.AS_ApplyUpdates("Clientes", new object[] { "1;Ana", "2;Luis", "3;Eva" }, -1, out int errorCount, ref ownerData);

            // A count of -1 makes the server take every stored row, so all three rows come back in
            // order.
            Assert.Equal(new object[] { "1;Ana", "2;Luis", "3;Eva" }, proxy.AS_GetRecords("Clientes", -1, out int recsOut, 0, null, ref parameters, ref ownerData));
            Assert.Equal(3, recsOut);
            // The parameters were sent as DBNull.Value and come back as an empty string.
            Assert.Equal("", parameters);
            parameters = "scalar";
            // A count of 2 makes the server Take(2) of the three rows, which gives the first two.
            Assert.Equal(new object[] { "1;Ana", "2;Luis" }, proxy.AS_GetRecords("Clientes", 2, out recsOut, 0, "", ref parameters, ref ownerData));
            Assert.Equal(2, recsOut);
            Assert.Equal("", parameters);
            // The server log shows the scalar "scalar" arriving as the one-element array [scalar]
            // and the empty CommandText as nothing between the commas.
            Assert.Contains("AS_GetRecords(Clientes, 2, 0, , [scalar], null)", serverLog.ToString());

            // The server joins its provider names with commas, and only Clientes has been applied.
            Assert.Equal("Clientes", proxy.AS_GetProviderNames());
            // The server echoes Data back, so this shows that DBNull.Value was sent as a
            // one-element array holding "".
            Assert.Equal(new object[] { "" }, proxy.AS_DataRequest("Clientes", DBNull.Value));
            Assert.Equal("Clientes", proxy.AS_GetParams("Clientes", ref ownerData));
            Assert.Equal("fila", proxy.AS_RowRequest("Clientes", "fila", 1, ref ownerData));
        }

        [Fact]
        public void WritesThroughAProvider() {
            Login();
            object ownerData = "dueno", parameters = new object[] { "p1" };
            // The server returns null here, and the test expects the proxy to hand back
            // DBNull.Value instead.
            Assert.Equal(DBNull.Value, proxy.AS_ApplyUpdates("Clientes", new object[] { "1;Ana" }, 0, out int errorCount, ref ownerData));
            Assert.Equal(0, errorCount);
            // The server leaves both ref values untouched, so they must come back unchanged.
            proxy.AS_Execute("Clientes", "DELETE", ref parameters, ref ownerData);
            Assert.Equal(new object[] { "p1" }, parameters);
            Assert.Equal("dueno", ownerData);
        }

        [Fact]
        public void GenericSendsDBNullAsAnEmptyString() {
            Login();
            // Generic returns the length of what it received, so 1 means the DBNull.Value went out
            // as { "" }.
            Assert.Equal(1, proxy.Generic(DBNull.Value, out object data));
            Assert.Equal(new object[] { "" }, data);
        }

        [Fact]
        public void AsksTheServerDate() {
            Login();
            Assert.InRange(proxy.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void KeepsTheSessionBooks() {
            Login();
            proxy.ActualizarSalidas("P01");
            proxy.AsignaEmpresa(new object[] { "E1" });
            Assert.Contains("ActualizarSalidas(P01)", serverLog.ToString());
            Assert.Contains("AsignaEmpresa([E1])", serverLog.ToString());
            // GenerarRMT returns the number of items, which is 2.
            Assert.Equal(2, proxy.GenerarRMT(new object[] { "2026", "12" }));
            proxy.BuscarPathProgramaArreglo(new object[] { "P01" }, "x", "A", "ana", out object data);
            // The server appends the three strings to the program array.
            Assert.Equal(new object[] { "P01", "x", "A", "ana" }, data);
        }

        [Fact]
        public void RunsSql() {
            Login();
            Assert.Equal(1, proxy.EjecutarSQL(new object[] { "SELECT 1" }, out object data, out string error));
            Assert.Equal(new object[] { "SELECT 1" }, data);
            Assert.Equal("", error);
        }

        [Fact]
        public void RunsRemoteFunctionsAndReports() {
            Login();
            object data = new object[0];
            // The server puts the function name in front of the input, giving { "Calcular", 5 },
            // and returns the input length, 1. The empty data passed in is replaced.
            Assert.Equal(1, proxy.ExecRemoteFunction("Calcular", new object[] { 5 }, ref data, out string error));
            Assert.Equal(new object[] { "Calcular", 5 }, data);
            Assert.Equal(2, proxy.ObtRptDeclJur(new object[] { "2026", "ana" }, ref data, out error));
            Assert.Equal(new object[] { "2026", "ana" }, data);
            Assert.Equal(1, proxy.ObtLocalidad(new object[] { "11001" }, ref data, out error));
            Assert.Equal(new object[] { "11001" }, data);
        }

        [Fact]
        public void ReconnectsAfterTheServerDropsTheSession() {
            Login();
            // The new host starts a new session whose loggedIn flag is false, so a result of 1
            // shows the proxy reconnected and logged in again with the stored credentials before
            // the call.
            host.Abort();
            host = AppService.Start(port, "ana", "secreto");
            Assert.Equal(1, proxy.EjecutarSQL(new object[] { "SELECT 1" }, out object data, out string error));

            host.Abort();
            host = AppService.Start(port, "ana", "nueva");
            // The restarted server expects the password "nueva", so the proxy's repeated login is
            // refused, and the refusal text reaches the caller as a COMException.
            Assert.Equal("Usuario o clave incorrectos", Assert.Throws<COMException>(() => proxy.EjecutarSQL(new object[] { "SELECT 1" }, out data, out error)).Message);

            host.Abort();
            host = AppService.Start(port, "ana", "secreto");
            // After that refused login, the call fails with the proxy's own session-expired
            // message even though the password matches again.
            Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", Assert.Throws<COMException>(() => proxy.Generic(new object[] { "x" }, out data)).Message);
        }

        [Fact]
        public void ServerFaultsReachTheCaller() {
            // No login was made, so the server's Receive throws a FaultException, and the proxy
            // surfaces its text unchanged as a COMException.
            Assert.Equal("Debe iniciar sesion antes de llamar EjecutarSQL", Assert.Throws<COMException>(() => proxy.EjecutarSQL(new object[] { "SELECT 1" }, out object data, out string error)).Message);
        }

        [Fact]
        public void DisposesAfterTheServerIsGone() {
            Login();
            host.Abort();
            // This Dispose must not throw once the server is gone.
            proxy.Dispose();
        }
    }
}
