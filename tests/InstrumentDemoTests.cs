/*
 * Runs the demo's static non-public methods by reflection with the console redirected, then checks
 * the captured text. The first test drives a whole session through the simulated driver. The
 * second swaps in a fake whose error queue ends at code 0.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Agilent.AgilentU2701A.Interop;
using Ivi.Driver.Interop;
using Xunit;

public class InstrumentDemoTests
{
	static string Run(string method, object argument)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		// One newline on standard input lets any single wait for Enter return at once instead of
		// blocking the test.
		Console.SetIn(new StringReader("\n"));
		// The demo type lives in the same assembly as the stub, so the stub's assembly is searched
		// for it.
		typeof(AgilentU2701AClass).Assembly.GetType("Example1.InstrumentDemo")
			.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new[] { argument });
		return output.ToString();
	}

	[Fact]
	public void MainRunsTheWholeSimulatedSession()
	{
		string output = Run("Main", new string[0]);
		foreach (string line in new[] { "Description       : Simulation", "InstrumentModel   : U2701A", "Serial#           : MY00000075",
			"Start Time# : 7", "ErrorQuery        : 0, No error", "Closing initialized driver...", "Done - Press Enter to Exit" })
			Assert.Contains(line, output);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// Gives -113, then 42, then 0, and a fourth call would throw on the array index, so a pass
	/// shows reading stops at code 0.
	/// </summary>
	class QueuedErrors : IIviDriver, IIviDriverUtility
	{
		readonly int[] codes = { -113, 42, 0 };
		int next;
		public IIviDriverUtility Utility => this;
		public void ErrorQuery(ref int ErrorCode, ref string ErrorMessage) { ErrorCode = codes[next++]; ErrorMessage = "error " + ErrorCode; }
	}

	[Fact]
	public void ReadInstrumentErrorsDrainsTheQueueUntilCodeZero()
	{
		string output = Run("ReadInstrumentErrors", new QueuedErrors());
		Assert.Equal(new[] { "-113, error -113", "42, error 42", "0, error 0" },
			Regex.Matches(output, @"ErrorQuery        : (.*)").Select(m => m.Groups[1].Value.TrimEnd()));
	}
}
