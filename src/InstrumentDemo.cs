/*
 * Creates the U2701A driver object, prints its identity strings, opens a session whose option
 * string requests simulation and status queries, writes and reads back the acquisition start time,
 * drains the error queue, and closes the session if it was opened. Any exception inside the try
 * block is printed rather than rethrown, and the close check runs afterwards either way.
 */
using System;
using Agilent.AgilentU2701A.Interop;
using Ivi.Driver.Interop;

namespace Example1
{
	class InstrumentDemo
	{
		[STAThread]
		static void Main(string[] args)
		{
			////////////////////////////////
			//  Declarations              //
			////////////////////////////////
			string	strUSBAddress	 = "USB0::2391::10520::MY00000075::0::INSTR";
            string	strOptions		 = "Simulate=true, QueryInstrStatus=true, DriverSetup= Trace=false, TraceName=TraceOut";

            AgilentU2701A agilentU2701A = new AgilentU2701AClass();

			try
			{
				////////////////////////////////
				//  Access Identity subsystem //
				////////////////////////////////

                Console.WriteLine("Description       : " + agilentU2701A.Identity.Description);
				Console.WriteLine("Identifier        : " + agilentU2701A.Identity.Identifier);
				Console.WriteLine("Revision          : " + agilentU2701A.Identity.Revision);

                /////////////////////////////////////////////////
				// Use our interface to call the Initialize method 
				/////////////////////////////////////////////////

                agilentU2701A.Initialize(strUSBAddress, true, true, strOptions);

                Console.WriteLine("InstrumentModel   : " + agilentU2701A.Identity.InstrumentModel);
                Console.WriteLine("FirmwareRevision  : " + agilentU2701A.Identity.InstrumentFirmwareRevision);
                Console.WriteLine("Serial#           : " + agilentU2701A.System.SerialNumber);
                // The value is written and then read straight back, so the printed number shows
                // what the driver actually holds.
                agilentU2701A.Acquisition.StartTime = 7;
                Console.WriteLine("Start Time# : " + agilentU2701A.Acquisition.StartTime);

				ReadInstrumentErrors(agilentU2701A);


            }
			catch(Exception ex)
			{
				Console.WriteLine("\nException Error:\n  " + ex.Message);
			}

			// This check sits outside the try block, so a session that opened before a later
			// exception is still closed.
			if (agilentU2701A.Initialized)
			{
				Console.WriteLine("\nClosing initialized driver..." );
                agilentU2701A.Close();
			}

			Console.Write("\nDone - Press Enter to Exit ");
			Console.ReadLine();
		}

		//------------------------ LOCAL FUNCTIONS ------------------------ 
		//-----------------------------------------------------------------

		static private void ReadInstrumentErrors(IIviDriver IviDrvr)
		{
			//Process instrument errors
			int errorCode	 = 999;
			// The starting value of 999 only has to be nonzero so that the loop queries at least
			// once.
			string errorString   = null;

			Console.WriteLine();
			// The loop stops only when ErrorQuery returns code 0, and that final zero entry is
			// printed too.
			while (errorCode != 0)
			{
				IviDrvr.Utility.ErrorQuery(ref errorCode, ref errorString);
				Console.WriteLine("ErrorQuery        : {0}, {1}", errorCode, errorString);
			}
		}

	}
} // end namespace
