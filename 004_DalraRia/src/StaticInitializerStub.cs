/// <summary>
/// Calls CGgp4iVSoa0ApVxwle.TjnGwDBfKhJYY8pCBO.WfYsDsDpaA once, when this type is first
/// initialized.
/// </summary>
internal sealed class StaticInitializerStub
{
	static StaticInitializerStub()
	{
		CGgp4iVSoa0ApVxwle.TjnGwDBfKhJYY8pCBO.WfYsDsDpaA();
	}
}
