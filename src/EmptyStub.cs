/*
 * Declares an empty public class with no members.
 */
namespace WelriNex
{
    public class EmptyStub { }
}
