/*
 * Exposes a remote application service to COM clients by forwarding each call to a service channel
 * and translating its failures into COMException. The IAppServer members and the IServerProxy
 * members all follow one pattern: cast the COM argument to object[] where the service contract
 * needs an array, call the channel in com, copy array results back into plain object outputs, and
 * map the exception type onto a COM error. Set_Appserver must run first, because it creates the
 * channel. ProgramLogin records its input, so InicializaServer can rebuild the channel and log in
 * again when some methods hit a communication failure or timeout. Dispose closes or aborts
 * whichever channel is current.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace AppClient {
    /// <summary>
    /// COM-visible interface for the operations beyond IAppServer; arrays arrive as plain object
    /// arguments because COM passes them as variants, and the implementation casts them to object[]
    /// before calling the service.
    /// </summary>
    [ComVisible(true)]
    [GuidAttribute("18D8CA8C-3DFB-4EC3-9C6D-9CF6952130D5")]
    public interface IServerProxy {
        /// <summary>
        /// Must be called before any other member: until it runs, com is null and every forwarded
        /// call fails, which ends up as a COMException through the general catch clauses.
        /// </summary>
        void Set_Appserver(string address, string serviceName);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        System.DateTime BuscarFechaServidor();
        void ActualizarSalidas(String pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, String pStParams, String pStTipUsua, String pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out String pStError);
        int ExecRemoteFunction(String FunctionName, object pDataIn, ref object pDataOut, out String pStError);
        int ObtRptDeclJur(object pDataIn, ref object pDataOut, out String pStError);
        int ObtLocalidad(object pDataIn, ref object pDataOut, out String pStError);
    }

    /// <summary>
    /// Implements both COM interfaces on top of one channel; the g_ fields hold what is needed to
    /// rebuild that channel and repeat the login after a communication failure.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), ProgId("KBiMdejuBD.KBiMdeju"),
   GuidAttribute("82A96914-4929-41D4-BBA1-0FCDA6223680")]
    public class AppServerProxy : Midas.IAppServer, IServerProxy, IDisposable {
        /// <summary>
        /// Replaced by every Set_Appserver call, including the ones InicializaServer makes during
        /// reconnection; Dispose casts it to IClientChannel to close it.
        /// </summary>
        ServiceReference.IAppService com;

        /// <summary>
        /// Assigned at the start of every ProgramLogin call, before the cast, so it holds the most
        /// recent login input even when that login failed.
        /// </summary>
        object g_data_in; //Para guardar los datos y poder generar reconexion

        /// <summary>
        /// Receives only the output of the repeated login in InicializaServer; nothing else reads
        /// it.
        /// </summary>
        object g_data_out;

        /// <summary>
        /// Holds the error text from the repeated login, and becomes the COMException message when
        /// that login returns 1.
        /// </summary>
        string g_Txterror;

        /// <summary>
        /// Saved by Set_Appserver so InicializaServer can create a new channel to the same
        /// endpoint.
        /// </summary>
        string g_address;

        string g_serviceName;

        /// <summary>
        /// Appended after the exception type name when a communication failure or timeout is
        /// reported to the caller instead of retried.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        /// <summary>
        /// Faults become COMException carrying the server message; communication failures and
        /// timeouts cause one reconnection and one retry. An exception thrown inside a catch block
        /// is not handled by the sibling catch clauses, so a failed retry reaches the caller as the
        /// original exception type, not as COMException.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            try {
                object z = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null result is returned as DBNull.Value, which COM interop hands to the caller
                // as a Null variant instead of an empty one.
                if (z == null)
                    return DBNull.Value;
                else
                    return z;
            }
            catch (System.ServiceModel.FaultException ex) {
                // This clause must stay ahead of the CommunicationException clause: FaultException
                // derives from CommunicationException, so moving it later would turn server faults
                // into reconnect-and-retry.
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                // Rebuilds the channel and repeats the login, then sends the same arguments once
                // more.
                this.InicializaServer();
                object z = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (z == null)
                    return DBNull.Value;
                else
                    return z;
            }
            catch (System.TimeoutException) {
                this.InicializaServer();
                object z = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (z == null)
                    return DBNull.Value;
                else
                    return z;
            }
            catch (System.Exception ex) {
                // Type name and message are joined with no separator, for example
                // "System.InvalidCastException" directly followed by the exception text.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Normalizes the COM arguments before the call, because the contract needs a non-null
        /// command text and a real object[] for Params.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) {
            if (CommandText == null) {
                CommandText = "";
            }

            // A DBNull Params first becomes "", so the next step wraps it as a one-element array
            // holding "".
            if (Params is DBNull) {
                Params = "";
            }

            // Worked cases: an object[] {1, "a"} is sent as it is, a scalar 5 is sent as {5}, and
            // DBNull is sent as {""}.
            object[] params_in;
            if (Params is Object[] && !(Params is DBNull)) {
                params_in = (object[])Params;
            } else {
                params_in = new object[1];
                params_in[0] = Params;
            }

            try {
                object z;
                z = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref params_in, ref OwnerData);
                // Params is reset to "" after a successful call, so whatever array the service
                // returns through params_in is never passed back to the COM caller.
                Params = "";
                return z;
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                this.InicializaServer();
                object z;
                z = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref params_in, ref OwnerData);
                Params = "";
                return z;
            }
            catch (System.TimeoutException) {
                this.InicializaServer();
                object z;
                z = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref params_in, ref OwnerData);
                Params = "";
                return z;
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Data must be either DBNull, which is sent as {""}, or an object[]. The cast runs before
        /// the try, so any other type reaches the caller as InvalidCastException.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data) {
            object[] data_in;

            if (!(Data is DBNull)) {
                data_in = (object[])Data;
            } else {
                data_in = new object[1];
                data_in[0] = "";
            }

            try {
                return com.AS_DataRequest(ProviderName, data_in);
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                // Only communication failures are retried here; unlike AS_ApplyUpdates and
                // AS_GetRecords, a timeout is reported at once using Message.
                this.InicializaServer();
                return com.AS_DataRequest(ProviderName, data_in);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Same handling as AS_DataRequest: one reconnect-and-retry on a communication failure, and
        /// timeouts reported with Message.
        /// </summary>
        public object AS_GetProviderNames() {
            try {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                this.InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Forwards OwnerData by reference, so the service's changes to it reach the caller; error
        /// handling matches AS_GetProviderNames.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            try {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                this.InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Row is passed through without conversion; OwnerData travels by reference in both
        /// directions.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            try {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                this.InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Never reconnects: a communication failure becomes a COMException carrying its own
        /// message, with no type name in front, just like a fault.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            try {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other methods, communication failures and timeouts do not throw here; they
        /// come back as return value 0, p_data_out set to 0 and the exception text in p_txtError.
        /// The cast sits inside the try, so a non-array input becomes a COMException with only the
        /// cast message.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError) {
            try {
                g_data_in = p_data_in;
                Object[] data_in = (Object[])p_data_in;

                Object[] p_data_out2;
                int z;

                // The service contract returns an object[], so the result goes into a local typed
                // array and is then assigned to the object out parameter for COM.
                z = com.ProgramLogin(data_in, out p_data_out2, out p_txtError);

                p_data_out = p_data_out2;
                return z;
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                // Both out parameters must be assigned on every path that returns, so the failure
                // path fills them explicitly.
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (System.TimeoutException ex) {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
        }

        /// <summary>
        /// A DBNull input is sent as {""}; any other value must be an object[], and that cast
        /// happens before the try. Communication failures and timeouts are not retried and are
        /// reported as the type name followed by Message.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT) {
            Object[] data_in;
            if (pDataIN is DBNull) {
                data_in = new object[1];
                data_in[0] = "";
            } else {
                data_in = (Object[])pDataIN;
            }

            try {
                Object[] pDataOUT2;
                int z;
                z = com.Generic(data_in, out pDataOUT2);

                pDataOUT = pDataOUT2;
                return z;
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Returns the server's date and time unchanged. Like the next methods, except EjecutarSQL,
        /// it never reconnects, and it puts two spaces between the type name and the message text.
        /// </summary>
        public DateTime BuscarFechaServidor() {
            try {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Sends only the given string; there is no output, so success is signalled only by the
        /// absence of an exception.
        /// </summary>
        public void ActualizarSalidas(String pStCodProg) {
            try {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// The program array must be an object[]; the three strings pass through unchanged, and the
        /// service's array result is copied to the object out parameter.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, String pStParams, String pStTipUsua, String pStCodUsua, out object pDataOUT) {
            try {
                Object[] data_in = (Object[])pArrPrograma;

                Object[] pDataOUT2;
                com.BuscarPathProgramaArreglo(data_in, pStParams, pStTipUsua, pStCodUsua, out pDataOUT2);

                pDataOUT = pDataOUT2;
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the service's integer result as is; the input must be an object[], and that cast
        /// is inside the try.
        /// </summary>
        public int GenerarRMT(object pDataIN) {
            try {
                Object[] data_in = (Object[])pDataIN;

                return com.GenerarRMT(data_in);
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// The input array is forwarded with no result; failures follow the same mapping as
        /// GenerarRMT.
        /// </summary>
        public void AsignaEmpresa(object pDataIN) {
            try {
                Object[] data_in = (Object[])pDataIN;
                com.AsignaEmpresa(data_in);
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// The only method of this group that reconnects: after a communication failure or timeout
        /// it rebuilds the session and runs the same statement once more.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out String pStError) {
            try {
                Object[] data_in = (Object[])pDataIN;
                Object[] pDataOUT2;
                int z;
                z = com.EjecutarSQL(data_in, out pDataOUT2, out pStError);

                pDataOUT = pDataOUT2;
                return z;
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                this.InicializaServer();
                // The cast is repeated because the data_in declared in the try block is not in
                // scope inside the catch block.
                Object[] data_in = (Object[])pDataIN;
                Object[] pDataOUT2;
                int z = com.EjecutarSQL(data_in, out pDataOUT2, out pStError);

                pDataOUT = pDataOUT2;
                return z;
            }
            catch (System.TimeoutException) {
                this.InicializaServer();
                Object[] data_in = (Object[])pDataIN;
                Object[] pDataOUT2;
                int z = com.EjecutarSQL(data_in, out pDataOUT2, out pStError);

                pDataOUT = pDataOUT2;
                return z;
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// pDataOut goes to the service and comes back: it must be an object[] or null, and after
        /// the call it holds whatever array the service returned through the ref parameter.
        /// </summary>
        public int ExecRemoteFunction(String FunctionName, object pDataIn, ref object pDataOut, out String pStError) {
            try {
                Object[] data_in = (Object[])pDataIn;
                Object[] data_out = (Object[])pDataOut;

                int z;
                z = com.ExecRemoteFunction(FunctionName, data_in, ref data_out, out pStError);
                pDataOut = data_out;

                return z;
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Same ref-array round trip as ExecRemoteFunction, with no reconnection on communication
        /// failures or timeouts.
        /// </summary>
        public int ObtRptDeclJur(object pDataIn, ref object pDataOut, out String pStError) {
            try {
                Object[] data_in = (Object[])pDataIn;
                Object[] data_out = (Object[])pDataOut;

                int z;
                z = com.ObtRptDeclJur(data_in, ref data_out, out pStError);
                pDataOut = data_out;

                return z;
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Same ref-array round trip as ObtRptDeclJur; pStError carries the service's error text on
        /// success paths.
        /// </summary>
        public int ObtLocalidad(object pDataIn, ref object pDataOut, out String pStError) {
            try {
                Object[] data_in = (Object[])pDataIn;
                Object[] data_out = (Object[])pDataOut;

                int z;
                z = com.ObtLocalidad(data_in, ref data_out, out pStError);
                pDataOut = data_out;

                return z;
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Depends on values stored by earlier Set_Appserver and ProgramLogin calls. It is called
        /// from inside catch blocks, so an exception it throws goes straight to the COM caller. If
        /// the repeated login itself fails to communicate, ProgramLogin returns 0 instead of
        /// throwing, so no exception is raised here and the caller's retry goes ahead on the new
        /// channel.
        /// </summary>
        private void InicializaServer() {
            Set_Appserver(g_address, g_serviceName);
            // A result of exactly 1 counts as a failed login; any other value, including the 0
            // that ProgramLogin returns on communication failure, lets the retry go ahead.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1) {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }

        /// <summary>
        /// Saves the endpoint for later reconnections before creating the channel, so the
        /// reconnection path always reuses the latest address and service name.
        /// </summary>
        public void Set_Appserver(string address, string serviceName) {
            g_address = address;
            g_serviceName = serviceName;
            // The contract requires a session, so each new channel starts a new session; this is
            // why InicializaServer follows this call with ProgramLogin.
            com = new KactusDiscovery.ServiceWrapper<AppClient.ServiceReference.IAppService>(address, serviceName).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e) {
        }

        #region IDisposable Members

        /// <summary>
        /// Assumes the channel object implements IClientChannel. A faulted channel cannot be closed
        /// gracefully, so it is aborted, while a healthy one gets an orderly Close; Dispose does
        /// nothing if Set_Appserver never ran.
        /// </summary>
        public void Dispose() {
            if (com != null) {
                if (((IClientChannel)com).State == CommunicationState.Faulted) {
                    ((IClientChannel)com).Abort();
                } else {
                    ((IClientChannel)com).Close();
                }
            }
        }
        #endregion
    }
}
