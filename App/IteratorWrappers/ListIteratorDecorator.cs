/*
 * Extends IteratorWrapper to a ListIterator. hasPrevious, previous, nextIndex and previousIndex go
 * to the wrapped list iterator, while add, remove and set throw UnsupportedOperationException.
 */
using com.amazon.foundation.util; 
using com.amazon.foundation.util.Internal;

namespace IteratorWrappers
{
    internal class ListIteratorDecorator : IteratorWrapper, ListIterator, Iterator
    {
        public ListIteratorDecorator(ListIterator listIterator)
            : base(listIterator)
        {
        } 

        public virtual void add(object obj)
        {
            throw new UnsupportedOperationException();
        } 


        public virtual bool hasPrevious()
        {
            // Wrapped is cast back to ListIterator on each call; the cast holds because the
            // constructor passes a ListIterator to the base.
            return ((ListIterator)Wrapped).hasPrevious();
        } 

        public virtual int nextIndex()
        {
            return ((ListIterator)Wrapped).nextIndex();
        } 

        public virtual object previous()
        {
            return ((ListIterator)Wrapped).previous();
        } 

        public virtual int previousIndex()
        {
            return ((ListIterator)Wrapped).previousIndex();
        } 

        public virtual void remove()
        {
            // Like add and set, removal is refused, so the list cannot change through this
            // iterator.
            throw new UnsupportedOperationException();
        } 
        
        public virtual void set(object obj)
        {
            throw new UnsupportedOperationException();
        }
    }
}
