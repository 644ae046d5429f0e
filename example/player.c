// The player: a native exe named after the project that runs the launcher's scripts on Mono, as Unity's player does.
#include <libgen.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

int mono_main(int argc, char *argv[]);

int main(int argc, char *argv[])
{
  // Mono starts another managed exe (the game) through this runtime: hand it to Mono itself.
  if (argc > 1 && strstr(argv[1], ".exe")) return execvp(argv[0] = "mono", argv);

  char self[PATH_MAX] = { 0 }, scripts[PATH_MAX + 32], *args[argc + 2];
  readlink("/proc/self/exe", self, sizeof self - 1);
  snprintf(scripts, sizeof scripts, "%s/MasterLauncher.exe", dirname(self));
  args[0] = "mono";
  args[1] = scripts;
  for (int i = 1; i <= argc; i++) args[i + 1] = argv[i];
  return mono_main(argc + 1, args);
}
