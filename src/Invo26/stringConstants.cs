/*
 * Declares an empty internal class that has no members.
 */
namespace Invo26
{
	internal class stringConstants
	{
	}
}
