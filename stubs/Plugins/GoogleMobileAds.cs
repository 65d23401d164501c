// Stand-in for the Google Mobile Ads package: the scripts only name its namespace in using lines.
namespace GoogleMobileAds.Api { }
