/*
 * Presents a Collection as read-only. The query methods pass straight to the wrapped collection.
 * add, addAll, clear and remove throw UnsupportedOperationException. iterator() hands back the
 * inner iterator inside an IteratorWrapper rather than the raw object.
 */
using IteratorWrappers; 
using com.amazon.foundation.util; 
using com.amazon.foundation.util.Internal;

namespace CollectionWrappers
{
    internal class CollectionDecorator : Collection
    {
        public CollectionDecorator(Collection collection)
        {
            wrapped = collection;
        } 

        public virtual bool add(object obj)
        {
            throw new UnsupportedOperationException();
        } 

        public virtual bool addAll(Collection collection)
        {
            throw new UnsupportedOperationException();
        } 

        public virtual void clear()
        {
            throw new UnsupportedOperationException();
        } 

        public virtual bool contains(object obj)
        {
            return wrapped.contains(obj);
        } 

        public virtual bool containsAll(Collection collection)
        {
            return wrapped.containsAll(collection);
        } 

        public virtual bool isEmpty()
        {
            return wrapped.isEmpty();
        } 

        public virtual Iterator iterator()
        {
            // A new wrapper is built on each call, so the wrapped collection's own iterator object
            // is never returned directly.
            return new IteratorWrapper(wrapped.iterator());
        } 

        public virtual bool remove(object obj)
        {
            throw new UnsupportedOperationException();
        } 

        public virtual int size()
        {
            return wrapped.size();
        } 
        
        public virtual object[] toArray()
        {
            return wrapped.toArray();
        }


        /// <summary>
        /// Set by the constructor; subclasses can read it because it is protected internal.
        /// </summary>
        protected internal Collection wrapped;
    }
}
