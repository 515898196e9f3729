/*
 * A dictionary that also keeps its values in a list in insertion order, so callers can read values
 * by position through List or put a new entry before or after an existing value. A concurrent
 * dictionary serves key lookups, and each mutating method updates both stores. List positions are
 * found by value through IndexOf, so they follow the first equal value. Enumeration, Keys and
 * Values come from the dictionary, so they follow its order rather than the list's.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace JalvaDor;

public class SequentialDictionary<K, V> : IDictionary<K, V>, ICollection<KeyValuePair<K, V>>, IEnumerable<KeyValuePair<K, V>>, IEnumerable
{
	private ConcurrentDictionary<K, V> _dictionary;

	private List<V> _list;

	public ICollection<K> Keys => _dictionary.Keys;

	public IList<V> List
	{
		get
		{
			
			return _list;
		}
	}

	public ICollection<V> Values
	{
		get
		{
			
			return _dictionary.Values;
		}
	}

	public V this[K key]
	{
		get
		{
			V value;
			
			// A missing key yields default(V) instead of throwing.
			_dictionary.TryGetValue(key, out value);
			
			return value;
		}
		set
		{
			if (_dictionary.ContainsKey(key))
			{
				// The old value is located before it is overwritten; a key that does not exist yet
				// is added at the end, as Add does.
				int index = _list.IndexOf(_dictionary[key]);
				_dictionary[key] = value;
				_list[index] = value;
			}
			else
			{
				Add(key, value);
			}
		}
	}

	public int Count
	{
		get
		{
			
			return _dictionary.Count;
		}
	}

	public bool IsReadOnly
	{
		get
		{
			
			return false;
		}
	}

	public SequentialDictionary()
	{
		_dictionary = new ConcurrentDictionary<K, V>();
		_list = new List<V>();
	}

	public SequentialDictionary(IDictionary<K, V> dictionary)
	{
		_dictionary = new ConcurrentDictionary<K, V>(dictionary);
		// The list starts in the order the source dictionary enumerates its values.
		_list = new List<V>(dictionary.Values);
	}

	public void InsertAfter(K key, V value, V referenceValue)
	{
		// A reference value that is not found gives -1, which passes the check below, so the new
		// value is inserted at index 0, the front.
		int index = _list.IndexOf(referenceValue);
		if (_dictionary.ContainsKey(key))
		{
			return;
		}
		_dictionary.TryAdd(key, value);
		if (index < _list.Count)
		{
			_list.Insert(index + 1, value);
		}
		else
		{
			_list.Add(value);
		}
	}

	public void InsertPrevious(K key, V value, V referenceValue)
	{
		int index = _list.IndexOf(referenceValue);
		if (_dictionary.ContainsKey(key))
		{
			return;
		}
		_dictionary.TryAdd(key, value);
		// A reference value at index 0, or one that is not found, both lead to insertion at the
		// front.
		if (index > 0 && index < _list.Count)
		{
			_list.Insert(index, value);
		}
		else
		{
			_list.Insert(0, value);
		}
	}

	public void Add(K key, V value)
	{
		if (!_dictionary.ContainsKey(key))
		{
			_dictionary.TryAdd(key, value);
			_list.Add(value);
			return;
		}
		// An existing key keeps its list position: its old value is replaced in place rather than
		// moved to the end.
		if (_dictionary.TryGetValue(key, out var existing))
		{
			int index = IndexOfValue(existing);
			if (index >= 0)
			{
				_list[index] = value;
			}
		}
		_dictionary[key] = value;
	}

	public void Add(KeyValuePair<K, V> item)
	{
		Add(item.Key, item.Value);
	}

	public void Clear()
	{
		_dictionary.Clear();
		_list.Clear();
	}

	public bool Contains(KeyValuePair<K, V> item)
	{
		return _dictionary.Contains(item);
	}

	public bool ContainsKey(K key)
	{
		
		return _dictionary.ContainsKey(key);
	}

	public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex)
	{
	}

	public bool Remove(K key)
	{
		V value;
		return TryRemove(key, out value);
	}

	public bool TryGetValue(K key, out V value)
	{
		return _dictionary.TryGetValue(key, out value);
	}

	public bool TryRemove(K key, out V value)
	{
		bool result = _dictionary.TryRemove(key, out value);
		if (result)
		{
			// Only the first list entry equal to the removed value is taken out.
			_list.Remove(value);
		}
		return result;
	}

	public bool Remove(KeyValuePair<K, V> item)
	{
		
		return Remove(item.Key);
	}

	public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
	{
		
		return _dictionary.GetEnumerator();
	}

	public int IndexOfKey(K key)
	{
		// Stays -1 when the key is absent.
		int index = -1;
		V value;
		if (_dictionary.TryGetValue(key, out value))
		{
			index = _list.IndexOf(value);
		}
		return index;
	}

	public int IndexOfValue(V value)
	{
		
		return _list.IndexOf(value);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		
		return _dictionary.GetEnumerator();
	}
}
