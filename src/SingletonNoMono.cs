/*
 * Lazily creates one shared T for each closed generic type on first access. Creation happens under
 * a lock, so concurrent first reads get the same object.
 */
using System;

public class SingletonNoMono<T> where T : new()
{
	public static T Instance
	{
		get
		{
			lock (SingletonNoMono<T>._lock)
			{
				if (SingletonNoMono<T>.mInstance == null)
				{
					SingletonNoMono<T>.mInstance = Activator.CreateInstance<T>();
				}
			}
			return SingletonNoMono<T>.mInstance;
		}
	}

	private static T mInstance = default(T);

	private static object _lock = new object();
}
