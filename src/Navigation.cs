/*
 * Navigation direction steps and the modes by which navigation moves.
 */
namespace JalvaDor {
    public enum Navigation {
		First,
		Previous,
        Next,
        Last
    }
	public enum NavigationMode {
		Custom,
        Step,
        Period,
        JumpTo
    }
}
