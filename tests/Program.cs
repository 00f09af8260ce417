using System;
using System.Collections.Generic;
using System.IO;
using NUnit;
using NUnit.Framework.Api;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;

namespace AntennaSwitch_RunOnce.Tests
{
    /// <summary>
    /// Runs this assembly's tests on the main thread, prints each failure and the counts, and exits
    /// non-zero when any test fails.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main ()
        {
            var runner = new NUnitTestAssemblyRunner(new DefaultTestAssemblyBuilder());
            runner.Load(typeof(Program).Assembly, new Dictionary<string, object> { { FrameworkPackageSettings.NumberOfTestWorkers, 0 } });
            ITestResult result = runner.Run(new FailurePrinter(), TestFilter.Empty);
            Console.WriteLine(result.PassCount + " passed, " + result.FailCount + " failed");
            return (result.FailCount == 0 && result.PassCount > 0) ? 0 : 1;
        }

        class FailurePrinter : ITestListener
        {
            // NUnit captures Console while a test runs, so failures go to the console as it was.
            readonly TextWriter console = Console.Out;

            public void TestStarted (ITest test) { }
            public void TestOutput (TestOutput output) { }
            public void SendMessage (TestMessage message) { }

            public void TestFinished (ITestResult result)
            {
                if (!result.Test.IsSuite && result.ResultState.Status == TestStatus.Failed)
                {
                    console.WriteLine("FAILED " + result.FullName + ": " + result.Message + Environment.NewLine + result.StackTrace);
                }
            }
        }
    }
}
