// Stand-in for SQLite.CodeFirst's UniqueAttribute: marks a column whose values must be unique.
// The schema SQL of the database carries the UNIQUE constraint itself.
using System;

namespace SQLite.CodeFirst
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class UniqueAttribute : Attribute
    {
    }
}
