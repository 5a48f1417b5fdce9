/*
 * Downloads a tab-separated sheet over HTTP and hands one cell back through a callback. Only the
 * last sheet is cached, keyed by its URL, so repeated reads of the same URL skip the network.
 * ClearCache makes the next read download again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoSheets : MonoBehaviour {
	private string cachedURL;
	private string cachedSheet;

	public void GetCell(string url, int column, int row, System.Action<string, int, int, string> method) {
		StartCoroutine(GetSheet(url, column, row, method));
	}

	public void ClearCache() {
		cachedURL = string.Empty;
		cachedSheet = string.Empty;
	}

	//Downloads the sheet (or reuses the cached one) and returns the requested cell
	public IEnumerator GetSheet(string url, int column, int row, System.Action<string, int, int, string> method) {
		// The callback always runs at least one frame later, even when the cached sheet is used.
		if (cachedURL != url) {
			WWW www = new WWW(url);
			yield return www;

			cachedURL = url;
			cachedSheet = www.text;
		} else {
			yield return null;
		}

		if (cachedSheet != string.Empty) {
			string sheet = cachedSheet;
			string[] lines = sheet.Split(new char[] { '\n' });
			List<string[]> cells = new List<string[]>();
			foreach (string line in lines) {
				string[] lineCells = line.TrimEnd('\r').Split(new char[] { '\t' });
				cells.Add(lineCells);
			}

			if (cells.Count > 0) {
				// Row and column are 1-based: row 2, column 3 reads cells[1][2]. A cell past the
				// end of the data returns an empty string.
				if (cells.Count >= row && cells[row - 1].Length >= column) {
					method(url, column, row, cells[row - 1][column - 1]);
				} else {
					method(url, column, row, string.Empty);
				}
			} else {
				method(url, column, row, string.Empty);
			}
		} else {
			method(url, column, row, string.Empty);
		}
	}
}
