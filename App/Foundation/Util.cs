using System;

namespace com.amazon.foundation.util {
    /// <summary>
    /// Forward iteration over a collection.
    /// </summary>
    internal interface Iterator {
        bool hasNext();

        object next();
    }

    /// <summary>
    /// Iteration both ways over a list, with changes at the current position.
    /// </summary>
    internal interface ListIterator : Iterator {
        bool hasPrevious();

        int nextIndex();

        object previous();

        int previousIndex();

        void add(object obj);

        void remove();

        void set(object obj);
    }

    internal interface Collection {
        bool add(object obj);

        bool addAll(Collection collection);

        void clear();

        bool contains(object obj);

        bool containsAll(Collection collection);

        bool isEmpty();

        Iterator iterator();

        bool remove(object obj);

        int size();

        object[] toArray();
    }
}

namespace com.amazon.foundation.util.Internal {
    internal class UnsupportedOperationException : NotSupportedException {
    }

    internal class NoSuchElementException : InvalidOperationException {
    }
}

namespace IteratorWrappers {
    using com.amazon.foundation.util;

    /// <summary>
    /// Passes iteration on to the wrapped iterator and hides any other member it has.
    /// </summary>
    internal class IteratorWrapper : Iterator {
        protected readonly Iterator Wrapped;

        public IteratorWrapper(Iterator iterator) {
            Wrapped = iterator;
        }

        public virtual bool hasNext() {
            return Wrapped.hasNext();
        }

        public virtual object next() {
            return Wrapped.next();
        }
    }
}

namespace com.amazon.foundation {
    internal interface IEventProvider {
    }

    internal interface IIntEventProvider {
    }
}

namespace com.amazon.kcp.Internal.webservices {
    internal class WebServiceObjectList {
    }
}

namespace Resources {
    /// <summary>
    /// The program's string table is not in these sources and is not rebuilt: a lookup answers
    /// with the number of the string asked for.
    /// </summary>
    internal static class ResourceStrings {
        public static string GetString(int id) {
            return "#" + id;
        }
    }
}
