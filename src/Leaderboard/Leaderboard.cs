/*
 * Downloads a leaderboard one page at a time and keeps the paging state. Every page change runs
 * DownloadPage, which sets Loading, drops the old page and starts the Download coroutine. That
 * coroutine fills currentPage and totalPages and sets Ready, or SetError records the failure.
 * Callers poll status, since no callback is given.
 */
using System;
using System.Collections;

using UnityEngine;

namespace Leaderboard {

    /// <summary>
    /// Main class for downloading and browsing the game's leaderboard.
    /// </summary>
    /// <typeparam name="T">Entry for the leaderboard.</typeparam>
    public class Leaderboard<T> where T : Entry, new() {

        /// <summary>
        /// The actual status of the page downloading.
        /// </summary>
        public Status status { get; private set; }

        /// <summary>
        /// The last error (valid if status is set to Error).
        /// </summary>
        public Error error { get; private set; }

        /// <summary>
        /// Returns the current page.
        /// May be null if not set!
        /// </summary>
        public Page<T> currentPage { get; private set; }

        /// <summary>
        /// Sequence number of the current page (first is 1).
        /// </summary>
        public int currentPageNumber { get; private set; }

        /// <summary>
        /// Returns the total number of pages.
        /// NOT valid until at least one page was downloaded!
        /// </summary>
        public int totalPages { get; private set; }

        /// <summary>
        /// Returns true if there's a next page
        /// </summary>
        public bool hasNextPage {
            // totalPages is 0 until a page has loaded, so this is false before then.
            get { return currentPageNumber < totalPages; }
        }

        /// <summary>
        /// Returns true if there's a previous page
        /// </summary>
        public bool hasPrevPage {
            get { return currentPageNumber > 1; }
        }

        private readonly int entriesPerPage;

        public Leaderboard(int entriesPerPage = 5) {
            this.entriesPerPage = entriesPerPage;
            currentPageNumber = 1;
            ObjectDestroyer.Create();
            DownloadPage();
        }

        public void NextPage() {
            if (!hasNextPage || status == Status.Loading) return;

            ++currentPageNumber;
            DownloadPage();
        }

        public void PrevPage() {
            if (!hasPrevPage || status == Status.Loading) return;

            --currentPageNumber;
            DownloadPage();
        }

        private void DownloadPage() {
            status = Status.Loading;
            currentPage = null;
            GC.Collect();

            // With no network no request is made; status goes straight to Error with NoConnection
            // and currentPage stays null.
            if (Application.internetReachability == NetworkReachability.NotReachable)
                SetError(Error.NoConnection);
            else
                Coroutines.Run(Download());
        }

        private void SetError(Error type, string textParam = "") {
            switch (type) {
                case Error.NoConnection:
                    Debug.LogError("[LEADERBOARD] No connection!");
                break;
                case Error.InvalidResponse:
                    Debug.LogError("[LEADERBOARD] Error loading page: " + textParam);
                break;
                case Error.InvalidJSON:
                    Debug.LogError("[LEADERBOARD] Error parsing leaderboard: " + textParam);
                break;
            }

            // The log text depends on the type, but status and error are set the same way in every
            // case.
            this.status = Status.Error;
            this.error = type;
        }

        private IEnumerator Download() {
            // Pages are counted from 1. Example: page 3 with 5 per page gives offset 10, so the
            // request asks for entries 11 to 15.
            int offset = (currentPageNumber - 1) * entriesPerPage;

            WWW download = Web.Call(string.Format(
                "{0}index.php?module=leaderboard&offset={1}&limit={2}&age=-1&environment=staging",
                Web.API_BASE_URL, offset, entriesPerPage));
            yield return download;

            Hashtable data = Web.ParseRequest(download) as Hashtable;
            // Any reply that the parser does not return as a Hashtable is reported as an invalid
            // response, with the last parsed text.
            if (data == null) {
                SetError(Error.InvalidResponse, Web.lastParsedText);
                yield break;
            }

            try {
                this.currentPage = Page<T>.Create<T>(offset, (ArrayList)data["scores"]);

                Hashtable collectionInfo = (Hashtable)data["collection_info"];
                // Example: 12 entries at 5 per page gives 2.4, rounded up to 3 pages.
                int totalEntries = int.Parse(collectionInfo["total"].ToString());
                this.totalPages = Mathf.CeilToInt((float)totalEntries / entriesPerPage);

                this.status = Status.Ready;
            } catch (Exception e) {
                SetError(Error.InvalidJSON, e.ToString());
            }
        }
    }
}
