/* This class is used as node in linked list */
using System;

namespace Test
{
    /// <summary>
    /// Holds one URI and links to its neighbours; Uri is fixed at construction while BrowserHistory
    /// rewires NextNode and PreviousNode.
    /// </summary>
    public class UriNode
    {
        private String _uri;
        private UriNode _next;
        private UriNode _previous;

        public String Uri
        {
            get
            {
                return _uri;
            }
        }
        public UriNode NextNode{
            get
            {
                return _next;

            }
            set
            {
                _next = value;
            }
        }
        public UriNode PreviousNode
        {
            get
            {
                return _previous;
            }
            set
            {
                _previous = value;
            }
        }



        public UriNode(String uri)
        {
            this._uri = uri;
            // A new node starts unlinked, so a null NextNode or PreviousNode marks the end of the
            // chain in that direction.
            this._previous = this._next = null;
            return;
        }
    }
}
