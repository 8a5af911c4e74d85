namespace SYDENOR.Common
{
	public interface ICancallable
	{
		void Cancel();
	}
}
