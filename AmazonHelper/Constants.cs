/*
 * Holds the service endpoint, the key id, secret code and associate tag sent with Amazon requests,
 * and regular expressions for finding ISBNs in text.
 */
namespace AmazonHelper
{
    public static class Constants
    {
        public const string AMAZON_COM_WS = "https://ecs.amazonaws.com/onca/soap?Service=AWSECommerceService/2010-10-01";
        public const string SUBSCRIPTIONS_ID = "AWS_ACCESS_KEY_ID_PLACEHOLDER";
        public const string SECURE_CODE = "AWS_SECRET_KEY_PLACEHOLDER";
        public const string ASSOCIATED_TAG = "ASSOCIATE_TAG_PLACEHOLDER";

        #region REGEX

        /// <summary>
        /// Captures 13 digits as one group; each digit, the last included, may be followed by one
        /// hyphen or space, so a match can end on a separator.
        /// </summary>
        public const string REGEX_ISBN13 = @"(\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?)";

        /// <summary>
        /// Captures each of ten characters in its own group; only the tenth may be X or x, and
        /// separators may appear only between characters.
        /// </summary>
        public const string REGEX_ISBN10 = @"(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?([0-9xX])";
        #endregion
    }
}
