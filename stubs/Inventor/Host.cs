// Stand-in for the CAD host's "Inventor" API: a plain replacement (not the real program) that holds
// the members 002_GalveVio and 003_VelleTra call, so that the add-in builds and runs without the host.
namespace Inventor
{
}
