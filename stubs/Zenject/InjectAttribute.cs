// Stand-in for Zenject's [Inject].
using System;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
    }
}
