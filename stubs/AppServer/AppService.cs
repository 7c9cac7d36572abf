// Stand-in for the Kactus application server, which runs the business logic and a database and is not rebuilt here.
// It hosts the contract IAppService at net.tcp://127.0.0.1:PORT/KBiMdeju, logs each call it receives, checks the login
// against the user and password it was started with, keeps the rows applied to each provider, and answers every other
// call from what it received. Run: mono AppServer.exe PORT USER PASSWORD
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using AppClient.ServiceReference;

namespace AppServer {
    // Mono passes the text of a FaultException to the client only when exception details are included.
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppService : IAppService {
        static string User, Password;

        bool loggedIn;

        readonly Dictionary<string, object[]> providers = new Dictionary<string, object[]>();

        public static ServiceHost Start(int port, string user, string password) {
            User = user;
            Password = password;
            var host = new ServiceHost(typeof(AppService));
            var endpoint = host.AddServiceEndpoint(typeof(IAppService), new NetTcpBinding(SecurityMode.None), "net.tcp://127.0.0.1:" + port + "/KBiMdeju");
            KactusDiscovery.KnownTypesBehavior.Apply(endpoint.Contract);
            host.Open();
            return host;
        }

        static void Main(string[] args) {
            Start(int.Parse(args[0]), args[1], args[2]);
            Console.WriteLine("Listening at net.tcp://127.0.0.1:" + args[0] + "/KBiMdeju");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        static void Log(string operation, params object[] args) {
            Console.WriteLine(operation + "(" + string.Join(", ", args.Select(Show)) + ")");
        }

        static string Show(object value) {
            return value is object[] items ? "[" + string.Join(", ", items.Select(Show)) + "]" : value?.ToString() ?? "null";
        }

        void Receive(string operation, params object[] args) {
            Log(operation, args);
            if (!loggedIn) {
                throw new FaultException("Debe iniciar sesion antes de llamar " + operation);
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            Log("ProgramLogin", (object)pDataIN);
            loggedIn = pDataIN.Length == 2 && User.Equals(pDataIN[0]) && Password.Equals(pDataIN[1]);
            pDataOUT = loggedIn ? new object[] { User } : new object[0];
            pStError = loggedIn ? "" : "Usuario o clave incorrectos";
            return loggedIn ? 0 : 1;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            Receive("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            providers[ProviderName] = (object[])Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData) {
            Receive("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            object[] rows;
            providers.TryGetValue(ProviderName, out rows);
            rows = (rows ?? new object[0]).Take(Count == -1 ? int.MaxValue : Count).ToArray();
            RecsOut = rows.Length;
            return rows;
        }

        public object AS_DataRequest(string ProviderName, object[] Data) {
            Receive("AS_DataRequest", ProviderName, Data);
            return Data;
        }

        public object AS_GetProviderNames() {
            Receive("AS_GetProviderNames");
            // The operation declares no known types, so the names travel as one comma-separated string.
            return string.Join(",", providers.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            Receive("AS_GetParams", ProviderName, OwnerData);
            return ProviderName;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            Receive("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            Receive("AS_Execute", ProviderName, CommandText, Params, OwnerData);
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT) {
            Receive("Generic", (object)pDataIN);
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor() {
            Receive("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg) {
            Receive("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT) {
            Receive("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = pArrPrograma.Concat(new object[] { pStParams, pStTipUsua, pStCodUsua }).ToArray();
        }

        public int GenerarRMT(object[] pDataIN) {
            Receive("GenerarRMT", (object)pDataIN);
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN) {
            Receive("AsignaEmpresa", (object)pDataIN);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            Receive("EjecutarSQL", (object)pDataIN);
            pDataOUT = pDataIN;
            pStError = "";
            return pDataIN.Length;
        }

        public int ExecRemoteFunction(string FunctionName, object[] pDataIn, ref object[] pDataOut, out string pStError) {
            Receive("ExecRemoteFunction", FunctionName, pDataIn, pDataOut);
            pDataOut = new object[] { FunctionName }.Concat(pDataIn).ToArray();
            pStError = "";
            return pDataIn.Length;
        }

        public int ObtRptDeclJur(object[] pDataIn, ref object[] pDataOut, out string pStError) {
            Receive("ObtRptDeclJur", pDataIn, pDataOut);
            pDataOut = pDataIn;
            pStError = "";
            return pDataIn.Length;
        }

        public int ObtLocalidad(object[] pDataIn, ref object[] pDataOut, out string pStError) {
            Receive("ObtLocalidad", pDataIn, pDataOut);
            pDataOut = pDataIn;
            pStError = "";
            return pDataIn.Length;
        }
    }
}
