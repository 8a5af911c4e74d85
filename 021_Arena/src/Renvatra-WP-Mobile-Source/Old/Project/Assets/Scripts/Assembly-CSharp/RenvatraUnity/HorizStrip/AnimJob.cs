/*
 * Builds a tree of animations: Play runs a node's OnPlay hook and then plays each child in list
 * order. Dispose runs OnDispose once and then disposes every child; subclasses override both
 * hooks.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Arena.Panels {
	public class ComplexSceneAnimation : IDisposable {
		public bool IsDisposed { get; private set; }

		public readonly List<ComplexSceneAnimation> Children = new List<ComplexSceneAnimation>();

		public void Dispose() {
			if (!IsDisposed) {
				IsDisposed = true;
				OnDispose();
				foreach (var child in Children) {
					child.Dispose();
				}
			}
		}

		public void Play() {
			OnPlay();
			foreach (var child in Children) {
				child.Play();
			}
		}

		protected virtual void OnPlay() {
		}

		protected virtual void OnDispose() {
		}
	}
}
