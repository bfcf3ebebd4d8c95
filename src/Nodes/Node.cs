namespace Nodes
{
	/**
	 * Base of the AI node types.
	 */
	public class Node
	{
	}
}
