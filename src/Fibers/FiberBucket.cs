/*
 * Fiber buckets: Manual is 0, the default value, and Update is 1.
 */
namespace Fibers {

	public enum FiberBucket {
		Manual,
		Update
	}

}
