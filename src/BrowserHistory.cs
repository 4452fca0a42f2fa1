/*
 * Keeps one tab's visited URIs in a doubly linked chain of UriNode objects and walks it back and
 * forward. AddBrowsedUri links a new node after the current one and makes it current. Each
 * navigation method returns the current node's Uri before moving. The IsFirstUriReached and
 * IsLastUriReached flags they share stop repeated returns at either end.
 */
using System;

namespace Test
{
    public class BrowserHistory
    {
        private String _tabName;
        private UriNode _headPointer;
        private UriNode _currentPointer;
        /// <summary>
        /// Rises on each add and is only tested for being above zero, so both navigation methods
        /// return null before the first add.
        /// </summary>
        private int _nodesCount;

        // Getters and Setters
        public String TabName
        {
            get
            {
                return _tabName;
            }
        }
        public Boolean IsFirstUriReached
        {
            get;
            set;
        }
        public Boolean IsLastUriReached
        {
            get;
            set;
        }
        
        public BrowserHistory(String tabName)
        {
            _tabName = tabName;
        }

        public void AddBrowsedUri(String uri)
        {
            UriNode temp = new UriNode(uri);
            temp.PreviousNode = null;
            temp.NextNode = null;
            if (_headPointer == null)
            {
                _headPointer = temp;
            }

            // Linking after the current node rather than the tail means that after going back, the
            // new node replaces the old forward link: for A, B, back to A, then C, A.NextNode
            // becomes C.
            if (_currentPointer != null)
            {
                _currentPointer.NextNode = temp;
                temp.PreviousNode = _currentPointer;
            }
            _currentPointer = temp;
            this._nodesCount++;
            this.IsLastUriReached = true;
            this.IsFirstUriReached = false;
            return;
        }

        public String GetPreviousNaviagtedUri()
        {
            String uri = null;
            if (this._nodesCount > 0)
            {
                if (!this.IsFirstUriReached)
                {
                    // Trace after adding A then B: the first call returns B and moves to A, the
                    // second finds A at the head, sets the flag and returns A, and a third returns
                    // null.
                    if (this._currentPointer == this._headPointer)
                    {
                        this.IsFirstUriReached = true;
                        uri = this._currentPointer.Uri;
                    }
                    else
                    {
                        uri = this._currentPointer.Uri;
                        this._currentPointer = this._currentPointer.PreviousNode;
                    }
                    this.IsLastUriReached = false;
                }

            }
            return uri;
        }

        public String GetNextNavigationUri()
        {
            String uri = null;
            if (this._nodesCount > 0)
            {
                if (!this.IsLastUriReached)
                {
                    if (this._currentPointer.NextNode == null)
                    {
                        this.IsLastUriReached = true;
                        uri = this._currentPointer.Uri;
                    }
                    else
                    {
                        uri = this._currentPointer.Uri;
                        this._currentPointer = this._currentPointer.NextNode;
                    }
                    this.IsFirstUriReached = false;
                }

            }
            return uri;
        }
    }
}
