using System;
using System.IO;
using Xunit;

// The scenes share the engine's static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Keeps what the engine and ad stand-ins print during one test.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter log = new StringWriter ();

	protected SceneTest ()
	{
		Console.SetOut (log);
	}
}
