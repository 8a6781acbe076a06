/*
 * Plain holder for one country name, exposed through an unchecked read-write property.
 */
namespace QuanoLix.easySuite.ConfigDAO
{
    public class Country
    {
        #region Properties

        private string countryName;

        public string CountryName
        {
            get { return countryName; }
            set { countryName = value; }
        }
        
        #endregion

        public Country()
        {
        }
    }
}
