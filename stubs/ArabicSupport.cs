// Stands in for the ArabicSupport library, which GameManager only names in a using.
namespace ArabicSupport { }
