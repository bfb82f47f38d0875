/*
 * Stages and failure outcomes of fetching and storing a resource.
 */
namespace Com.Core.Loader
{
	public enum DownLoadState
	{
		Init,
		Loading,
		Loaded,
		Stored,
		LoadFailure,
		StoreFailure,
        Cached,
	}
}
