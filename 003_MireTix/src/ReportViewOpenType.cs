/*
 * Three report-view open modes; a default-initialized value is View, numbered zero.
 */
namespace MireTix
{
	public enum ReportViewOpenType
	{
		View,
		Init,
		Edit
	}
}
