/*
 * Two ways an escape key can be handled: clearing the line or cancelling.
 */
namespace Meldanor.Utility
{
public enum EscapeKeyHandling
{
	ClearLine,
	Cancel
}
}
