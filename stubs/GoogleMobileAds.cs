// Stand-in for the Google Mobile Ads plug-in: an ad service, not rebuilt. pan_handler imports its
// namespaces and uses nothing from them, so they are declared empty here, in the same compilation.
namespace GoogleMobileAds { }
namespace GoogleMobileAds.Api { }
namespace GoogleMobileAds.Common { }
