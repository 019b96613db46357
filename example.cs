/*
 * Logs a sample error; an argument sets the install directory, none starts an uninstall log.
 */
#:project src
using TouchpointSetup;

if (args.Length > 0)
    Setup.InstallDir = args[0];
Log.Start(args.Length == 0);
Log.Write("Installing Print Server");
Log.Write(" ");
try { throw new System.Exception("example error"); }
catch (System.Exception e) { Log.Err(e); }
Log.End();
