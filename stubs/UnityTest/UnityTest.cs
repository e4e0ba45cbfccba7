// Stand-in for Unity Test Tools (UnityTest): the component and result types that the interfaces in src/UnityTest name.
// Nothing in the game runs integration tests.
using UnityEngine;

namespace UnityTest {
    public class AssertionComponent : MonoBehaviour { }
    public class TestComponent : MonoBehaviour { }
    public class TestResult { }
}
