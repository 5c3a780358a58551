#!/usr/bin/env bash
# Builds the library, the stand-ins, the example and the tests, then runs the tests under Mono
# on a virtual display. The last line is "N passed, N failed".
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
for p in stubs/Obrabex.Sdx.Stubs.csproj stubs/Service/PingService.csproj src/Obrabex.Sdx.Controls.csproj examples/ContactsExample/ContactsExample.csproj tests/Obrabex.Sdx.Controls.Tests.csproj; do
  dotnet build "$p" -nologo -v q -clp:ErrorsOnly || { echo "build failed: $p"; echo "0 passed, 1 failed"; exit 1; }
done
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
# In the runner's own app domain: unloading a test domain under Mono now and then aborts its
# timer thread and never returns.
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Obrabex.Sdx.Controls.Tests.dll -noshadow -parallel none -appdomains denied 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
summary=$(grep -E 'Total: [0-9]+' "$log" | tail -n 1)
rm -f "$log"
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
if [ -z "$summary" ]; then echo "0 passed, 1 failed"; exit 1; fi
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
[ "$rc" -eq 0 ] && [ "$((failed + errors))" -eq 0 ]
