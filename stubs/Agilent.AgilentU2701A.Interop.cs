// Stand-in for the U2701A oscilloscope driver's interop library, which no registry serves:
// a simulated driver with only the members the demo calls. It reaches no hardware.
using System;
using System.Linq;
using Ivi.Driver.Interop;

namespace Agilent.AgilentU2701A.Interop
{
	public interface AgilentU2701A : IIviDriver
	{
		AgilentU2701AIdentity Identity { get; }
		AgilentU2701ASystem System { get; }
		AgilentU2701AAcquisition Acquisition { get; }
		bool Initialized { get; }
		void Initialize(string ResourceName, bool IdQuery, bool Reset, string OptionString);
		void Close();
	}

	public class AgilentU2701AClass : AgilentU2701A, IIviDriverUtility
	{
		internal string serialNumber;	// the resource's serial field while a simulated session is open
		internal double startTime;

		public AgilentU2701AIdentity Identity => new AgilentU2701AIdentity(this);
		public AgilentU2701ASystem System => new AgilentU2701ASystem(this);
		public AgilentU2701AAcquisition Acquisition => new AgilentU2701AAcquisition(this);
		public IIviDriverUtility Utility => this;
		public bool Initialized => serialNumber != null;

		public void Initialize(string ResourceName, bool IdQuery, bool Reset, string OptionString)
		{
			// Without Simulate=true this stub throws, where the IVI driver would open a connection
			// to the instrument.
			if (!OptionString.Split(',').Any(o => o.Replace(" ", "").Equals("Simulate=true", StringComparison.OrdinalIgnoreCase)))
				throw new InvalidOperationException("No instrument can be reached at " + ResourceName + " without Simulate=true");
			serialNumber = ResourceName.Split("::")[3];
		}

		public void Close() => serialNumber = null;

		internal T Session<T>(T value) => Initialized ? value : throw new InvalidOperationException("No session is open: call Initialize first");

		public void ErrorQuery(ref int ErrorCode, ref string ErrorMessage)
		{
			// Always reports code 0 here, where the IVI driver reads the instrument's error queue.
			ErrorCode = 0;
			ErrorMessage = "No error";
		}
	}

	public class AgilentU2701AIdentity(AgilentU2701AClass driver)
	{
		public string Description => "Simulation stand-in for the U2701A oscilloscope driver";
		public string Identifier => nameof(AgilentU2701A);
		public string Revision => "1.0 (stand-in)";
		public string InstrumentModel => driver.Session("U2701A");
		public string InstrumentFirmwareRevision => driver.Session("simulated");
	}

	public class AgilentU2701ASystem(AgilentU2701AClass driver)
	{
		public string SerialNumber => driver.Session(driver.serialNumber);
	}

	public class AgilentU2701AAcquisition(AgilentU2701AClass driver)
	{
		public double StartTime
		{
			get => driver.Session(driver.startTime);
			set => driver.startTime = driver.Session(value);
		}
	}
}
