// Stand-in for the IVI driver interop library, which no registry serves: only the members
// the demo calls.
namespace Ivi.Driver.Interop
{
	public interface IIviDriver
	{
		IIviDriverUtility Utility { get; }
	}

	public interface IIviDriverUtility
	{
		void ErrorQuery(ref int ErrorCode, ref string ErrorMessage);
	}
}
