using System;
using System.Collections.Generic;

namespace Garderio.Common
{
    public class PageChangedEventArgs<T> : EventArgs
    {
        private T m_page;

        public PageChangedEventArgs(T page)
        {
            m_page = page;
        }

        /// <summary>
        /// The current page after the change.
        /// </summary>
        public T Page
        {
            get { return m_page; }
        }
    }

    /// <summary>
    /// Back/forward history of pages, as in a web browser.
    /// </summary>
    public class BrowserNavigator<T>
    {
        private List<T> m_back = new List<T>();     // oldest first
        private List<T> m_forward = new List<T>();  // nearest first
        private T m_current;
        private bool m_hasCurrent;

        public event EventHandler<PageChangedEventArgs<T>> PageChanged;

        /// <summary>
        /// Makes page the current page: the old one goes to the back list and the forward list is
        /// cleared. Navigating to the current page changes nothing. Returns page.
        /// </summary>
        public T Navigate(T page)
        {
            if (m_hasCurrent && EqualityComparer<T>.Default.Equals(m_current, page))
                return page;

            if (m_hasCurrent)
                m_back.Add(m_current);
            m_forward.Clear();
            m_current = page;
            m_hasCurrent = true;
            OnPageChanged();
            return page;
        }

        public T Back()
        {
            return Back(1);
        }

        /// <summary>
        /// Goes back the given number of pages and returns the new current page.
        /// </summary>
        public T Back(int pages)
        {
            if (pages < 1 || pages > m_back.Count)
                throw new ArgumentOutOfRangeException("pages");

            for (int i = 0; i < pages; i++)
            {
                m_forward.Insert(0, m_current);
                m_current = m_back[m_back.Count - 1];
                m_back.RemoveAt(m_back.Count - 1);
            }
            OnPageChanged();
            return m_current;
        }

        public T Forward()
        {
            return Forward(1);
        }

        /// <summary>
        /// Goes forward the given number of pages and returns the new current page.
        /// </summary>
        public T Forward(int pages)
        {
            if (pages < 1 || pages > m_forward.Count)
                throw new ArgumentOutOfRangeException("pages");

            for (int i = 0; i < pages; i++)
            {
                m_back.Add(m_current);
                m_current = m_forward[0];
                m_forward.RemoveAt(0);
            }
            OnPageChanged();
            return m_current;
        }

        public bool BackEnabled
        {
            get { return m_back.Count > 0; }
        }

        public bool ForwardEnabled
        {
            get { return m_forward.Count > 0; }
        }

        /// <summary>
        /// Pages behind the current one, oldest first: item i of n is Back(n - i).
        /// </summary>
        public IEnumerable<T> BackPages
        {
            get { return m_back.ToArray(); }
        }

        /// <summary>
        /// Pages ahead of the current one, nearest first: item i is Forward(i + 1).
        /// </summary>
        public IEnumerable<T> ForwardPages
        {
            get { return m_forward.ToArray(); }
        }

        protected virtual void OnPageChanged()
        {
            if (PageChanged != null)
                PageChanged(this, new PageChangedEventArgs<T>(m_current));
        }
    }
}
