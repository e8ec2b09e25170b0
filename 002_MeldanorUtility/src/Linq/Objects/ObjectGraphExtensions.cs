/*
 * Lazy iterators that walk a tree through a child selector, plus helpers that turn one value into
 * a sequence, follow a next-item chain, or cast with as.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Meldanor.Utility.Linq.Objects
{
	public static class ObjectGraphExtensions
	{
		/// <summary>
		/// Yields the tree level by level, fetching each node's children only after that node is
		/// yielded. Nothing records visited nodes, so the input must be a tree.
		/// </summary>
		public static IEnumerable<T> FlattenBfs<T>(this T root, Func<T, IEnumerable<T>> getChildren)
		{
			var q = new Queue<T>();
			q.Enqueue(root);
			while (q.Count > 0)
			{
				var current = q.Dequeue();
				yield return current;
				var children = getChildren(current);
				if (children != null)
					foreach (var child in children)
						q.Enqueue(child);
			}
		}
		
		/// <summary>
		/// Pushing the children in reverse makes the first child pop first. This gives the same
		/// pre-order as FlattenDfsRecursive: A with children B and C yields A, then B's subtree,
		/// then C's.
		/// </summary>
		public static IEnumerable<T> FlattenDfs<T>(this T root, Func<T, IEnumerable<T>> getChildren)
		{
			var stack = new Stack<T>();
			stack.Push(root);
			while (stack.Count > 0)
			{
				var current = stack.Pop();
				yield return current;
				var children = getChildren(current);
				if (children != null)
					foreach (var child in children.Reverse())
						stack.Push(child);
			}
		}

		public static IEnumerable<T> FlattenDfsRecursive<T>(this T root, Func<T, IEnumerable<T>> getChildren)
		{
			yield return root;
			var children = getChildren(root);
			if (children != null)
				foreach (var child in children)
					foreach (var child2 in child.FlattenDfsRecursive(getChildren))
						yield return child2;
		}

		public static IEnumerable<T> ToSingleEnumerable<T>(this T item)
		{ yield return item; }

		public static T[] ToSingleArray<T>(this T item) => new[] {item};

		/// <summary>
		/// Yields value, then getNextItem applied to it, and so on, stopping at the first null.
		/// </summary>
		public static IEnumerable<T> ToEnumerable<T>(this T value, Func<T, T> getNextItem)
		{
			while (value != null)
			{
				yield return value;
				value = getNextItem(value);
			}
		}

		public static TTo CastAs<TFrom, TTo>(this TFrom value)
			where TFrom : class where TTo : class => value as TTo;
	}
}
