using System;
using System.Xml;

namespace DormeRa.SyncClient.QuickBooks
{
    /// <summary>
    /// Pages a single query through the qbXML iterator, sending the same request document with
    /// Start first and then Continue.
    /// </summary>
    public class QbIterator
    {
        private readonly XmlDocument _requestDoc;
        private readonly XmlElement _requestElem;
        private readonly QbSession _qbSession;
        private readonly int _stepSize;

        private string _iterationId;
        private int _remaining;

        public int TotalCount { get; private set; }

        public int Completed => TotalCount - _remaining;

        public QbIterator(QbSession qbSession, string request, int iterationCount)
        {
            _qbSession = qbSession;
            _stepSize = iterationCount;
            _requestDoc = new XmlDocument();
            _requestDoc.LoadXml(request);
            // Only the first message in the request is iterated; it must be an element.
            _requestElem = (XmlElement)_requestDoc.SelectSingleNode("//QBXMLMsgsRq").FirstChild;
            _requestElem.SetAttribute("iterator", "Start");
            var iterationCountElem = _requestDoc.CreateElement("MaxReturned");
            iterationCountElem.InnerText = iterationCount.ToString();
            // MaxReturned goes first among the query's children, ahead of the existing filter
            // elements.
            _requestElem.InsertBefore(iterationCountElem, _requestElem.FirstChild);
            // Starts at 1 so HasRemaining is true before the first page is fetched.
            _remaining = 1;
        }

        /// <summary>
        /// Checks to see if there are more items to retrieve from this query.
        /// </summary>
        /// <returns>Returns true if there are more items To retrieve, false if all items have been retrieved.</returns>
        public bool HasRemaining()
        {
            return _remaining > 0;
        }

        /// <summary>
        /// Performs the requested query
        /// </summary>
        public string NextResponse()
        {
            int remaining;

            var resultString = _qbSession.ProcessRequest(_requestDoc.OuterXml);
            var responseDoc = new XmlDocument();
            responseDoc.LoadXml(resultString);

            var responseElem = (XmlElement)responseDoc.SelectSingleNode("//QBXMLMsgsRs").FirstChild;
            // A missing or non-numeric remaining count throws, which also covers responses that
            // are not iterator replies.
            if (!int.TryParse(responseElem.GetAttribute("iteratorRemainingCount"), out remaining))
            {
                throw new InvalidOperationException("Unable to get remaining iterators for report: " + responseElem.Name);
            }

            // Check for an iterator Id and assign it to the request
            if (string.IsNullOrEmpty(_iterationId))
            {
                // The id is taken from the first response only and reused for every Continue
                // request.
                _iterationId = responseElem.GetAttribute("iteratorID");
            }

            // Set up for the next iteration
            _requestElem.SetAttribute("iterator", "Continue");
            _requestElem.SetAttribute("iteratorID", _iterationId);
            _remaining = remaining;

            // Change total count that was initialized to zero
            // to actual number of iterations
            if (TotalCount == 0)
            {
                // Estimated after the first page as a full page plus what remains; with a step of
                // 100 and 250 remaining this gives 350 even if the first page held fewer rows.
                TotalCount = _stepSize + remaining;
            }
            return resultString;
        }
    }
}
