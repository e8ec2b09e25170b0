/*
 * Result codes where Success is zero and each other member names one failure.
 */
namespace Meldanor.Utility {
public enum AssemblyFileLocationError {
	Success = 0,
	IsDynamic = 1,
	AssemblyLocationException = 2,
	FileInfoDoesNotExist = 3,
	AssemblyLocationIsNotSet = 4,
	FileInfoException = 5
}
}
