/*
 * Checks getPrettyHttpErrorMessage, which turns null into an empty string and maps 404 and 500
 * texts to fixed sentences. Any other text is returned with "HTTP ERROR: " in front.
 */
using Xunit;

namespace telleVik.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void Http_errors_are_told_in_plain_words()
        {
            Assert.Equal("", Utilities.getPrettyHttpErrorMessage(null));
            Assert.Equal("The server could not locate the content you have requested.", Utilities.getPrettyHttpErrorMessage("The remote server returned an error: (404) Not Found."));
            Assert.Equal("The server returned an error. This problem may be temporary.", Utilities.getPrettyHttpErrorMessage("The remote server returned an error: (500) Internal Server Error."));
            Assert.Equal("HTTP ERROR: Connection refused", Utilities.getPrettyHttpErrorMessage("Connection refused"));
        }
    }
}
