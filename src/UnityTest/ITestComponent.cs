/*
 * Defines the result states of a test and what a test or test group exposes: enabling, its group,
 * its GameObject and name, and its rules for expected exceptions, timeouts, ignoring, assertions
 * and platform exclusion. Test components compare to one another, so a list of them can be sorted.
 */
using System;
using UnityEngine;

namespace UnityTest
{
    /// <summary>
    /// Stored as a byte, and Inconclusive is 0, so a default or unset value reads as Inconclusive.
    /// </summary>
    public enum TestResultState : byte
    {
       Inconclusive,
        NotRunnable,
        Skipped,
        Ignored,
        Success,
        Failure,
        Error,
        Cancelled
    }

    public interface ITestComponent : IComparable<ITestComponent>
    {
       void EnableTest(bool enable);
        bool IsTestGroup();
        GameObject gameObject { get; }
       string Name { get; }
        ITestComponent GetTestGroup();

        bool IsExceptionExpected(string exceptionType);
        bool ShouldSucceedOnException();
        double GetTimeout();
        bool IsIgnored();
        bool ShouldSucceedOnAssertions();
        bool IsExludedOnThisPlatform();
        
    }
}
