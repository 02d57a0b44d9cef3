/*
 * Wraps a collection view's enumerator so that it also yields the new-item placeholder and an item
 * being added, in the order a NewItemPlaceholderPosition asks for. MoveNext runs a small state
 * machine. It passes the placeholder and the new item and walks the base items, skipping the new
 * item when the base also holds it, so it appears once. Current reads the state to choose the
 * placeholder, the new item or the base element.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Data;

namespace System.Windows.Data
{
    internal class PlaceholderAwareEnumerator : IEnumerator
    {
        enum Position { BeforePlaceholder, OnPlaceholder, OnNewItem, AfterPlaceholder }

        private CollectionView _collectionView;
        private IEnumerator _baseEnumerator;
        private NewItemPlaceholderPosition _placeholderPosition;
        /// <summary>
        /// Starts at BeforePlaceholder, the enum's zero value, so the first MoveNext needs no
        /// Reset.
        /// </summary>
        private Position _position;
        private object _newItem;
        private int _timestamp;

        public PlaceholderAwareEnumerator(CollectionView collectionView, IEnumerator baseEnumerator, NewItemPlaceholderPosition placeholderPosition, object newItem)
        {
            this._collectionView = collectionView;
            this._baseEnumerator = baseEnumerator;
            this._placeholderPosition = placeholderPosition;
            this._newItem = newItem;
        }

        public bool MoveNext()
        {
            switch (_position)
            {
                // With AtEnd or None, base items are yielded while still in this state. Once the
                // base runs out, the new item follows, then the placeholder for AtEnd. Example:
                // AtEnd, base [a, n], new item n gives a, n, placeholder.
                case Position.BeforePlaceholder:
                    if (_placeholderPosition == NewItemPlaceholderPosition.AtBeginning)
                    {
                        _position = Position.OnPlaceholder;
                    }
                    else if (!_baseEnumerator.MoveNext() || (_newItem != null && _baseEnumerator.Current == _newItem && !_baseEnumerator.MoveNext()))
                    {
                        if (_newItem != null)
                        {
                            _position = Position.OnNewItem;
                        }
                        else if (_placeholderPosition == NewItemPlaceholderPosition.AtEnd)
                        {
                            _position = Position.OnPlaceholder;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    return true;

                // Only AtBeginning steps from the placeholder to the new item. Otherwise the base
                // items follow or the enumeration ends.
                case Position.OnPlaceholder:
                    if (_newItem != null && _placeholderPosition == NewItemPlaceholderPosition.AtBeginning)
                    {
                        _position = Position.OnNewItem;
                        return true;
                    }

                    break;

                // Reached after the placeholder (AtBeginning) or after the base runs out. Only
                // AtEnd still has the placeholder to yield.
                case Position.OnNewItem:
                    if (_placeholderPosition == NewItemPlaceholderPosition.AtEnd)
                    {
                        _position = Position.OnPlaceholder;
                        return true;
                    }

                    break;
            }

            // Each later call advances the base and steps over the new item once, so it is not
            // yielded twice.
            _position = Position.AfterPlaceholder;
            return _baseEnumerator.MoveNext() && (_newItem == null || _baseEnumerator.Current != _newItem || _baseEnumerator.MoveNext());
        }

        public object Current
        {
            get
            {
                return _position == Position.OnPlaceholder ? CollectionView.NewItemPlaceholder : (_position == Position.OnNewItem ? _newItem : _baseEnumerator.Current);
            }
        }

        /// <summary>
        /// Returns to the start state. A base enumerator that throws from Reset makes this throw
        /// too.
        /// </summary>
        public void Reset()
        {
            _position = Position.BeforePlaceholder;
            _baseEnumerator.Reset();
        }
    }
}
