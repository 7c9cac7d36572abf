/*
 * Runs AppServerProxy once from the command line: it connects to the HOST:PORT given first and
 * logs in with the user and password given next. It stops when the login code is not zero.
 * Otherwise it writes two rows to the provider Clientes, reads them back with a count of -1 for
 * every row, and prints the server date and the answer to an SQL call.
 */
using System;
using AppClient;

// Does the Delphi client's part: creates AppServerProxy as its application server and uses it.
// Run: mono Client.exe HOST:PORT USER PASSWORD
class Program {
    static void Main(string[] args) {
        using (var proxy = new AppServerProxy()) {
            proxy.Set_Appserver(args[0], "KBiMdeju");
            object data;
            string error;
            int login = proxy.ProgramLogin(new object[] { args[1], args[2] }, out data, out error);
            Console.WriteLine("ProgramLogin: " + login + " " + string.Join(" ", (object[])data) + error);
            // A non-zero code is a refused login, so no other call is made.
            if (login != 0) {
                return;
            }

            int errorCount;
            object ownerData = null, parameters = DBNull.Value;
            proxy.AS_ApplyUpdates("Clientes", new object[] { "1;Ana", "2;Luis" }, -1, out errorCount, ref ownerData);
            var rows = (object[])proxy.AS_GetRecords("Clientes", -1, out int recsOut, 0, null, ref parameters, ref ownerData);
            Console.WriteLine("AS_GetRecords: " + recsOut + " rows: " + string.Join(" | ", rows));
            Console.WriteLine("BuscarFechaServidor: " + proxy.BuscarFechaServidor());
            int sql = proxy.EjecutarSQL(new object[] { "SELECT 1" }, out data, out error);
            Console.WriteLine("EjecutarSQL: " + sql + " " + string.Join(" ", (object[])data));
        }
    }
}
